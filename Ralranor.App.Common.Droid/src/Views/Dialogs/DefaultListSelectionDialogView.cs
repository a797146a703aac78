/*
 * Shows a list selection dialog as a translucent activity. Once the first layout pass has
 * finished, the lower container fades in. On dismissal, the upper and lower containers are handed
 * to an animation helper together with the base dismissal. Subclasses pick the layout by
 * overriding LayoutId and decide whether back closes the dialog through CloseWithBackButton.
 */
using Android.App;
using Android.Content.PM;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using System;
using System.Threading.Tasks;
using ViewState = Android.Views.ViewStates;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class DefaultListSelectionDialogView : ViewModelActivityBase<IListSelectionDialogViewModel>
    {
        protected override int LayoutId => GetLayoutId();

        protected override int ThemeId => Resource.Style.theme_activity_translucent;
        protected override bool UsesLayoutFinishedListener => true;
        protected virtual bool CloseWithBackButton => true;

        /// <summary>
        /// The same duration is passed to the fade-in and to the dismiss animation.
        /// </summary>
        private const Int32 AnimationLength = 250;

        public override Task DismissView(Boolean triggeredByDismissAllViews = false)
        {
            // The base dismissal is wrapped in a callback for the animation helper rather than
            // called directly, and the bulk-dismiss flag is forwarded unchanged.
            return ViewAnimations.DismissView(FindViewById(Resource.Id.UpperContainer), FindViewById(Resource.Id.LowerContainer), AnimationLength, () => base.DismissView(triggeredByDismissAllViews));
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        public override void BackPressed()
        {
            // When CloseWithBackButton is false, the back press is swallowed and the dialog stays
            // open.
            if (CloseWithBackButton)
            {
                base.BackPressed();
            }
        }

        /// <summary>
        /// This hook is paired with UsesLayoutFinishedListener being true, so the fade-in starts
        /// after the containers have been laid out.
        /// </summary>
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

        void FadeIn()

        {
            ViewAnimations.FadeInView(FindViewById(Resource.Id.LowerContainer), AnimationLength);
        }
    }
}
