/*
 * Registers the command progress screen as a translucent, single-top activity built entirely on
 * the shared base, and provides a Lottie value callback that recolors animation layers.
 */
using System;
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
    [Activity(Theme = "@style/theme_activity_translucent", LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaCommandProgressView : NorraviaCommandProgressViewBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }

    public class LottieColorChangeCallback : LottieValueCallback
    {
        private Android.Graphics.Color _color;

        public LottieColorChangeCallback(Android.Graphics.Color color)
        {
            _color = color;
        }

        /// <summary>
        /// Each request returns a new filter with the stored color in SrcAtop mode, which keeps
        /// each layer's own alpha but replaces its color.
        /// </summary>
        public override Java.Lang.Object GetValue(LottieFrameInfo frameInfo)
        {
            return new Android.Graphics.PorterDuffColorFilter(_color, Android.Graphics.PorterDuff.Mode.SrcAtop);
        }
    }
}
