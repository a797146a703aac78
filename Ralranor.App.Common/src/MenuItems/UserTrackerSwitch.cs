/*
 * Provides a menu switch that turns user tracking on or off and saves the choice. The constructor
 * resolves its services from the app, sets the title and an HTML subtitle, and attaches a command
 * that runs when the switch state changes. LoadUserTrackerSwitchState reads the saved state into
 * the switch.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.MenuItems
{
   public class UserTrackerSwitch : StyledSwitchMenuItem
    {
        private readonly UserTrackerDataBaseHelper _userTrackerDbHelper;

        public UserTrackerSwitch(ICoreApp coreApp, SwitchColorsModel colors = null)
            : base(colors)
        {
            var featureFlags = coreApp.GetService<IFeatureFlags>();
            var userTracker = coreApp.GetService<IUserTracker>();
            var resourcesCacheService = coreApp.GetService<IResourcesCacheService>();
            _userTrackerDbHelper = coreApp.GetService<UserTrackerDataBaseHelper>();
            var title = resourcesCacheService.GetResString(Text.USER_TRACKER_TITLE);
            Title = title;

            // The resource text is used as a format string with the title inserted as its first
            // argument.
            SubTitle = string.Format(resourcesCacheService.GetResString(Text.USERTRACKER_SWITCH_DETAILS), title);

            HasHtmlContent = true;

            StateChangedCommand = new AsyncCommand(async () =>
            {
                // The tracker itself is updated only when the service is present and the feature
                // flag allows it.
                if (userTracker != null && featureFlags.HasUserTracker)
                {
                    await userTracker.SetIsEnabled(State);
                }

                // The state is saved whether or not the tracker was updated.
                await _userTrackerDbHelper.SaveUserTrackerState(State);
            });
        }

        /// <summary>
        /// Reads the stored state, letting the helper store it when it is missing, and sets the switch.
        /// </summary>
        public async Task LoadUserTrackerSwitchState()
        {
            State = await _userTrackerDbHelper.IsUserTrackerEnabled(initalize: true);
        }
    }
}
