/*
 * Holds process-wide static settings for activities; each one stays at its default of zero or
 * false until assigned.
 */
using Android.Content.PM;
using Android.Views;

namespace Ralranor.App.Core.Droid.Architecture
{
    public static class ActivitySettings
    {
        public static SoftInput Input { get; set; }

        public static ScreenOrientation Orientation { get; set; }

        public static bool DarkThemeSupported { get; set; }

        public static int ToolbarForegroundColorResourceId { get; set; }

        public static int ToolbarBackgroundColorResourceId { get; set; }
    }
}
