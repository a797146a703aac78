/*
 * Registers the shared MainView as this app's portrait, single-top activity with the base app
 * theme, handling UI mode changes without recreation.
 */
using Android.App;
using Android.Content.PM;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Core;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(Theme = "@style/Norravia.TicketApp.Base",
              ScreenOrientation = ScreenOrientation.Portrait,
              LaunchMode = LaunchMode.SingleTop,
              ConfigurationChanges = ConfigChanges.UiMode)]
    class NorraviaMainView : MainView
    {}
}
