/*
 * Shows the fingerprint prompt as a translucent activity bound to IFingerprintServiceViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Services.Fingerprint;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Droid.Views.Settings
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class FingerprintServiceView : ViewModelActivityBase<IFingerprintServiceViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_fingerprint;
        protected override int ThemeId => Resource.Style.theme_activity_translucent;

        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        public override void BackPressed()
        {
            // Completes the waiting fingerprint task with Aborted before closing. TrySetResult
            // leaves an already completed task unchanged, so a result set earlier is kept.
            ViewModel.FingerprintServiceTcs.TrySetResult(FingerPrintControlCodes.Aborted);
            base.BackPressed();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
