/*
 * Shows ticket information as a translucent dialog activity. The lower container fades in after
 * the first layout pass. On dismissal, both containers go to the animation helper together with
 * the base dismissal as a callback.
 */
using Android.App;
using Android.Content.PM;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class TicketInfoDialogView : ViewModelActivityBase<ITicketInfoDialogBaseViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_ticket_info_dialog;
        protected override int ThemeId => Resource.Style.theme_activity_translucent;

        protected override bool UsesLayoutFinishedListener => true;

        /// <summary>
        /// The same duration is used for the fade-in and for the dismiss animation.
        /// </summary>
        private const Int32 AnimationLength = 250;

        public override Task DismissView(Boolean triggeredByDismissAllViews = false)
        {
            // The bulk-dismiss flag is captured and passed on to the base dismissal inside the
            // callback.
            return ViewAnimations.DismissView(FindViewById(Resource.Id.UpperContainer), FindViewById(Resource.Id.LowerContainer), AnimationLength, () => base.DismissView(triggeredByDismissAllViews));
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        /// <summary>
        /// Relies on UsesLayoutFinishedListener being true, so the fade-in waits until the
        /// containers have their size.
        /// </summary>
        protected override void OnFirstLayoutFinished()
        {
            FadeIn();
        }

        /// <summary>
        /// Nothing is set up from the view model here, and later property changes are ignored, so
        /// the layout shows whatever its own bindings provide.
        /// </summary>
        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        void FadeIn()
        {
            ViewAnimations.FadeInView(FindViewById(Resource.Id.LowerContainer), AnimationLength);
        }
    }
}
