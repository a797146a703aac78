/*
 * Shows an image dialog as a translucent activity that fades its lower container in after the
 * first layout and passes both containers to an animation before the base dismissal runs. It looks
 * its containers up as plain View, and the back key closes it through the base class unless a
 * subclass sets CloseWithBackButton to false.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class ImageDialogView : ViewModelActivityBase<IImageDialogViewModel>
    {
        private const int AnimationLength = 250;

        protected override int LayoutId => Resource.Layout.view_image_dialog;
        protected override int ThemeId => Resource.Style.theme_activity_translucent;
        protected override bool UsesLayoutFinishedListener => true;
        /// <summary>
        /// Subclasses can return false so the back key does nothing. The default keeps normal back
        /// handling.
        /// </summary>
        protected virtual bool CloseWithBackButton => true;

        public override async Task DismissView(bool triggeredByDismissAllViews = false)
        {
            // The base DismissView runs as the animation's callback and receives
            // triggeredByDismissAllViews unchanged.
            await ViewAnimations.DismissView(
                                FindViewById<View>(Resource.Id.UpperContainer),
                                FindViewById<View>(Resource.Id.LowerContainer), 
                                AnimationLength, 
                                async () => { await base.DismissView(triggeredByDismissAllViews); });
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override void BackPressed()
        {
            if (CloseWithBackButton)
            {
                base.BackPressed();
            }
        }

        protected override void OnFirstLayoutFinished()
        {
            FadeIn();
        }

        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        private void FadeIn()
        {
            ViewAnimations.FadeInView(FindViewById<View>(Resource.Id.LowerContainer), AnimationLength);
        }
    }
}
