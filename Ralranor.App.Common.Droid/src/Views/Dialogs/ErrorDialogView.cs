/*
 * Shows an error dialog as a translucent activity. After the first layout pass the lower container
 * fades in, and on dismissal both containers are handed to an animation whose callback runs the
 * base dismissal. Every ButtonItem in the view model's menu gets an after-execute task that asks
 * the presenter to dismiss this dialog. The back key runs the view model's close command instead
 * of finishing the activity directly.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;

using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class ErrorDialogView : ViewModelActivityBase<IErrorDialogViewModel>
    {
        /// <summary>
        /// Shared by the fade-in and the dismiss animation so both run for the same length.
        /// </summary>
        private const int AnimationLength = 250;

        protected override int LayoutId => Resource.Layout.view_error_dialog;
        protected override int ThemeId => Resource.Style.theme_activity_translucent;
        /// <summary>
        /// Turns on the layout-finished callback so OnFirstLayoutFinished can start the fade-in
        /// once the views have been laid out.
        /// </summary>
        protected override bool UsesLayoutFinishedListener => true;

        public override async Task DismissView(bool triggeredByDismissAllViews = false)
        {
            // The base dismissal is passed to ViewAnimations as a callback rather than called
            // directly, so the containers can animate before the activity goes.
            await ViewAnimations.DismissView(
                                FindViewById<LinearLayout>(Resource.Id.UpperContainer),
                                FindViewById<RelativeLayout>(Resource.Id.LowerContainer), 
                                AnimationLength, 
                                async () => { await base.DismissView(triggeredByDismissAllViews); });
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override void OnFirstLayoutFinished()
        {
            FadeIn();
        }

        protected override void OnInitializeView()
        {
            // A button press closes the dialog once its command has run (a second dismiss by the command itself answers false).
            foreach (var item in ViewModel.MenuItems.OfType<ButtonItem>())
                item.ButtonCommand?.AfterExecuteTasks.Add(() => ViewModel.Presenter.DismissDialogAsync(ViewModel));
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        private void FadeIn()
        {
            ViewAnimations.FadeInView(FindViewById<RelativeLayout>(Resource.Id.LowerContainer), AnimationLength);
        }

        public override void BackPressed()
        {
            // The view model decides how the dialog closes; with a null command the back key does
            // nothing.
            ViewModel.CloseDialogCommand?.Execute();
        }
    }
}
