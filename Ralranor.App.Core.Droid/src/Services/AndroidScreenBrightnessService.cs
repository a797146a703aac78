/*
 * Reads and sets the brightness of the topmost activity's window on a 0 to 1 scale. When the
 * window has no value of its own, it falls back to the system brightness setting.
 */
using Android.App;
using Android.Provider;
using Android.Views;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Services;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Sets the brightness of the top activity's window (0 to 1); without a value of its own the window
    /// shows the system brightness.
    /// </summary>
    public class AndroidScreenBrightnessService : BaseScreenBrightnessService
    {
        /// <summary>
        /// The system setting runs from 0 to 255, so dividing by this turns it into the window's 0
        /// to 1 scale.
        /// </summary>
        private const float SystemBrightnessMax = 255f;

        private readonly ICoreApp _coreApp;

        public AndroidScreenBrightnessService(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public override float GetCurrentBrightness()
        {
            var activity = TopActivity.Of(_coreApp);
            if (activity == null)
            {
                return 0;
            }

            var brightness = activity.Window.Attributes.ScreenBrightness;
            // A negative window value means the window has no override, so the system setting is
            // read instead. A setting of 128 gives 128/255, about 0.5, and a missing setting
            // defaults to 255, giving 1.
            return brightness >= 0
                ? brightness
                : Settings.System.GetInt(activity.ContentResolver, Settings.System.ScreenBrightness, (int)SystemBrightnessMax) / SystemBrightnessMax;
        }

        public override void SetBrightness(float newBrightness)
        {
            var activity = TopActivity.Of(_coreApp);
            // The change is posted to the UI thread, and the attributes are assigned back to the
            // window so the new value takes effect. With no top activity nothing happens.
            activity?.RunOnUiThread(() =>
            {
                var attributes = activity.Window.Attributes;
                attributes.ScreenBrightness = newBrightness;
                activity.Window.Attributes = attributes;
            });
        }
    }
}
