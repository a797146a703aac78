/*
 * Configures the shared Lottie command progress view for this app. It supplies the layout, the
 * theme and layout-finished notification, plus the ids of the loading, abort, success, information
 * and pinCode views that the base class wires up. The whole animation is tinted with the white
 * color through the callback below.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.Content;
using Com.Airbnb.Lottie;
using Com.Airbnb.Lottie.Model;
using Com.Airbnb.Lottie.Value;
using Ralranor.App.Common.Droid.Views;

namespace Ralranor.App.Norravia.Droid.Views
{
    public abstract class NorraviaCommandProgressViewBase : LottieCommandProgressView
    {
        #region Properties

        protected override int LayoutId => Resource.Layout.view_command_progress_norravia;
        protected override int ThemeId => Resource.Style.CommandProgressStyle;

        protected override bool UsesLayoutFinishedListener => true;

        #endregion Properties

        #region Methods

        protected override void OnInitializeView()
        {
            base.OnInitializeView(Resource.Id.norraviaCommandLoadingView,
                                  Resource.Id.abortButton,
                                  Resource.Id.norraviaCommandSuccessView,
                                  Resource.Id.norraviaCommandInformationView,
                                  Resource.Id.pinCodeView,
                                  animationView =>
                                  {
                                      //change animation color
                                      var color = ContextCompat.GetColor(this, Resource.Color.white);

                                      // The KeyPath "**" matches every layer, so the ColorFilter
                                      // callback tints the entire animation with the white color
                                      // resolved from resources for this context.
                                      animationView.AddValueCallback(
                                      new KeyPath("**"),
                                      LottieProperty.ColorFilter,
                                      new LottieColorChangeCallback(new Android.Graphics.Color(color)));
                                  },
                                  false);
        }

        #endregion Methods
    }

}
