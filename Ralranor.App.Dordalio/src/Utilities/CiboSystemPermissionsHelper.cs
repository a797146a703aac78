/*
 * Records a per-user "don't show again" choice for each permission overlay type in a key-value
 * database, and presents the overlay only when no such choice exists. SettingsKey maps each
 * overlay type to its own database key. Under that key a list of entries is stored, each tagged
 * with a user id made from the session email and the current company type.
 * DeactivateCiboPermissionOverlayForCurrentUser appends to that list, and
 * DisplayCiboPermissionDecisionOverlay looks it up before presenting the overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Utilities
{
    public class CiboSystemPermissionsHelper
    {
        private ITicketingService _ticketingService;
        private IKeyValueDatabase _database;

        public CiboSystemPermissionsHelper()
        {
            _ticketingService = CoreApp.Resolve<ITicketingService>();
            _database = CoreApp.Resolve<IKeyValueDatabase>();
        }

        public async Task<bool> DeactivateCiboPermissionOverlayForCurrentUser(
            PermissionOverlayType permissionOverlayType)
        {
            // The whole list is read, appended to and written back; calling this again for the
            // same user adds a duplicate entry, which the lookup below tolerates.
            var dbKey = permissionOverlayType.SettingsKey();
            var systemPermissionsList =
                await _database.GetValuesAsync<SwitchSettingsDbEntry>(dbKey) ??
                new List<SwitchSettingsDbEntry>();
            var switchSettingsDbEntry = new SwitchSettingsDbEntry
            {
                DontShowAgain = true,
                User = SessionUserId()
            };
            systemPermissionsList.Add(switchSettingsDbEntry);
            return await _database.SetValuesAsync(dbKey, systemPermissionsList);
        }

        public async Task DisplayCiboPermissionDecisionOverlay(PermissionOverlayType permissionOverlayType)
        {
            if (await ShouldCiboPermissionDecisionOverleayBeDisplayed(permissionOverlayType))
            {
                var viewModel = new CiboSystemPermissionOverlay(CoreApp.Resolve<IAppContext>(), permissionOverlayType);
                await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(viewModel);
            }
        }

        private async Task<bool> ShouldCiboPermissionDecisionOverleayBeDisplayed(
            PermissionOverlayType permissionOverlayType)
        {
            var dbKey = permissionOverlayType.SettingsKey();
            var shouldBeDisplayed = true;
            var dbEntries = await _database.GetValuesAsync<SwitchSettingsDbEntry>(dbKey);
            // Any entry whose User matches hides the overlay; DontShowAgain itself is not checked.
            if (dbEntries != null && dbEntries.FirstOrDefault(n => n.User == SessionUserId()) != null)
            {
                shouldBeDisplayed = false;
            }

            return shouldBeDisplayed;
        }

        private string SessionUserId()
        {
            // With session email E and company type Bralaza this yields "E_Bralaza". Without a
            // session it yields "_Bralaza", so all signed-out users share one entry per company.
            return $"{_ticketingService.Session?.Credentials?.Email}_{DordalioCommonInitialization.CurrentType}";
        }
    }

    public static class PermissionOverlayTypeExtensions
    {
        public static string SettingsKey(this PermissionOverlayType self)
        {
            switch (self)
            {
                case PermissionOverlayType.Location:
                    return "ShowCiboLocationPermissonDecisionOverlayDbKey";
                case PermissionOverlayType.Bluetooth:
                    return "ShowCiboBluetoothPermissonDecisionOverlayDbKey";
                case PermissionOverlayType.Notification:
                    return "ShowCiboNotificationPermissonDecisionOverlayDbKey";
                default:
                    // An unlisted value throws here, so both public methods fail before touching
                    // the database.
                    throw new ArgumentOutOfRangeException(Enum.GetName(typeof(PermissionOverlayType), self), self, null);
            }
        }
    }
}
