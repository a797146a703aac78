/*
 * Shows the price level view model as a dialog-styled activity. It fades its background in after
 * the first layout, and it animates the price level panel and background out before dismissing.
 * Both animations use the same 250 ms duration.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using System.Threading.Tasks;
using Android.Views;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaPriceLevelView : ViewModelActivityBase<INorraviaPriceLevelViewModel>
    {
        #region Fields
        private const int AnimationLength = 250;
        #endregion Fields

        #region Properties

        protected override int ThemeId => Resource.Style.PriceLevelDialogActivityStyle;
        protected override bool UsesLayoutFinishedListener => true;
        /// <summary>
        /// Virtual so a subclass can return false to make the back button do nothing.
        /// </summary>
        protected virtual bool CloseWithBackButton => true;
        protected override int LayoutId => Resource.Layout.price_level_view;
        #endregion Properties

        #region Methods

        public override Task DismissView(bool triggeredByDismissAllViews = false)
        {
            // The base dismissal is passed as the completion callback, so it runs only after the
            // 250 ms out-animation.
            return ViewAnimations.DismissView(FindViewById<View>(Resource.Id.priceLevel),
                                              FindViewById<View>(Resource.Id.background),
                                              AnimationLength,
                                             () => base.DismissView(triggeredByDismissAllViews));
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

        /// <summary>
        /// Fading in after the first layout means the background view has already been laid out
        /// when the animation starts.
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

        private void FadeIn()
        {
            ViewAnimations.FadeInView(FindViewById<View>(Resource.Id.background),
                                        AnimationLength);
        }

        #endregion Methods
    }
}
