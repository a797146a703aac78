using System.Linq;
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
    /// <summary>
    /// Only needed for startup progress view if the production app version is not the latest one and NORRAVIA wants to keep support for upcoming redirects, from old versions to the actual version.
    /// Otherwise, redirects at startup will not work for old version, because of insufficient activity permissions (instance behaviour).
    /// After a while, this progressview can be completely removed, as soon as no old versions are available in app stores anymore.
    /// </summary>
    [Activity(Theme = "@style/theme_activity_translucent", LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaCommandProgressViewRedirectSupported : NorraviaCommandProgressViewBase
    {
        /// <summary>
        /// Identical to the SingleTop variant except for its SingleTask launch mode in the
        /// attribute.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
