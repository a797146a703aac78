/*
 * Builds the Dordalio settings screen on top of a shared settings view model. The constructor
 * resolves services, prepares a switch for showing Cibo overlays again, and changes the subtitle
 * of the inherited mail marketing switch. UpdateList then assembles the visible menu from
 * permission state, feature flags, the session user, fingerprint support, PIN state and stored
 * logs. After presentation the invoicing switch is turned off and the starting-view selection
 * loads its current value.
 */
namespace Ralranor.App.Dordalio.ViewModels
{
	using Ralranor.App.Common.AuslagernTicketingModul;
	using Ralranor.App.Module.TicketingApp;
	using Ralranor.App.Common.Commands;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Ralranor.App.Common.Extensions;
	using Ralranor.App.Common.MenuItems;
	using Ralranor.App.Common.Models;
	using Ralranor.App.Common.ViewModels;
	using Ralranor.App.Core;
	using Ralranor.App.Core.Architecture;
	using Ralranor.App.Core.Architecture.Commands;
	using Ralranor.App.Module.Ticketing;
	using Ralranor.App.Dordalio.Utilities;
	using Ralranor.App.Core.Menus;
	using Ralranor.App.Core.Contracts;
	using Ralranor.App.Dordalio.Models;
	using Ralranor.App.Dordalio.Settings;
    using Ralranor.App.Core.Utilities;

    public class DordalioSettingsViewModel : SettingsViewModel
    {
        /// <summary>
        /// Resolves through CoreApp.Current, not through the constructor's app argument, so the
        /// constructor body and UpdateList use the global context.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        private readonly SwitchItem _displayCiboOverlaySwitch;
        private readonly StartingViewModelListSelectionMenuItem _startingViewModelSelection = new StartingViewModelListSelectionMenuItem();
        private readonly DordalioFeatureFlags _featureFlags;
        private readonly CiboEnquiryHelper _enquiryHelper;

        public DordalioSettingsViewModel(IAppContext app)
            : base(app.Resolve<ICoreApp>(), app.Resolve<IKeyValueDatabase>(), app.Resolve<IPinService>(), app.Resolve<ILogsService>(), app.Resolve<IFingerprintService>(),
                app.Resolve<ITicketingServiceApp>(), app.Resolve<IUserService>(), app.Resolve<IPlatformService>(), app.Resolve<IPermissionHelper>(),
                app.Resolve<IGlobalCommands>(), app.Resolve<IConfiguration>())
        {
            Title = Header;

            // The cast to the Dordalio type lets UpdateList read HasCiboNrw.
            _featureFlags = App.Resolve<IFeatureFlags>() as DordalioFeatureFlags;
            _enquiryHelper = App.Resolve<CiboEnquiryHelper>();
            _displayCiboOverlaySwitch = new StyledSwitchMenuItem(new SwitchColorsModel()
            {
                BackgroundColor = Common.Theme.CommonColor.SettingsItemBackground
            }
            )
            {
                TestAutomationId = "displayCiboOverlaysAgainSwitchAutomationTest",
                Title = App.GetResString(DordalioText.CIBO_DISPLAY_CIBO_OVERLAYS_AGAIN),
                SubTitle = App.GetResString(DordalioText.CIBO_DISPLAY_CIBO_OVERLAYS_AGAIN_EXPLANATION),
                State = !_enquiryHelper.GetCiboEnquiryDecisionOverlayState()
            };
            // Toggling writes the inverse of the new switch state for the current user. For
            // example, switching on stores false, so the condition in UpdateList that requires a
            // stored true no longer adds this switch on the next rebuild.
            _displayCiboOverlaySwitch.StateChangedCommand = new AsyncCommand(
                _displayCiboOverlaySwitch,
                async () =>
                {
                    await _enquiryHelper.SetCiboDecisionOverlayStateForCurrentUser(!_displayCiboOverlaySwitch.State);
                }
                );
            MarketingByMailSwitch.SubTitle = App.GetResString(DordalioText.DORDALIO_OPEN_WITH_CLICK);
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            // An invoicing switch left on is switched off programmatically each time presentation
            // completes.
            if (InvoicingSwitch.State)
            {
                await InvoicingSwitch.ChangeStateProgrammatically(false, true);
            }

            // Runs after the base presentation logic so the selection item shows the stored
            // starting view.
            await _startingViewModelSelection.LoadCurrentSelectedViewModel();
        }

        protected override string GetMailAddress()
        {
            return App.GetResString(DordalioText.MAIL_CRASHLOG_RALRANOR);
        }

        protected override async Task UpdateList()
        {
            List<MenuItem> listToReplace = new List<MenuItem>();

            // One header text size is used for every header built below: 18 on iOS, 17 on other
            // platforms.
            float textSize = App.Resolve<IPlatformService>().GetPlatform() == Platform.iOS ? 18 : 17;

            bool anyPermissionButtonAdded = false;
            ILocationProvider locationProvider = App.Resolve<ILocationProvider>();
            IPermissionHelper permissionHelper = App.Resolve<IPermissionHelper>();
            // The location button is added when GPS is off or location permission is not granted.
            // Because the || short-circuits, permission is not queried while GPS is off.
            if (!await locationProvider.GetGpsStatus() || !(await App.Resolve<IPermissionHelper>().GrantPermission(Permission.Location, RequestState.NotAsked)).PermissionGranted)
            {
                anyPermissionButtonAdded = true;
                listToReplace.Add(LocationSettingsButton);
            }
            else if (!locationProvider.IsPreciseLocation)
            {
                anyPermissionButtonAdded = true;
                listToReplace.Add(LocationPreciseSettingsButton);
            }

            // The notification button is added only when the platform treats notification
            // permission as requestable and it is not yet granted.
            if (permissionHelper.IsRequestablePermission(Permission.Notification) && (!(await permissionHelper.GrantPermission(Permission.Notification, RequestState.NotAsked)).PermissionGranted))
            {
                anyPermissionButtonAdded = true;
                listToReplace.Add(NotificationsButton);
            }

            // A spacer separates the permission buttons from the general section, and it is added
            // only when at least one button was added.
            if (anyPermissionButtonAdded)
            {
                listToReplace.Add(new StyledPlaceholderMenuItem(CoreApp));
            }

            listToReplace.AddRange(new MenuItem[]
            {
                new StyledHeaderMenuItem
                {
                    Title = App.GetResString(Module.Ticketing.Text.TICKETING_GENERALSETTING_TITLE),
                    TextSize = textSize,
                    IsBold = true
                }
                ,
                ShowAppUpdateSwitch
            });

            // Both the Cibo feature flag and a stored overlay state of true are needed to show the
            // switch.
            if(_featureFlags.HasCiboNrw && _enquiryHelper.GetCiboEnquiryDecisionOverlayState())
                listToReplace.Add(_displayCiboOverlaySwitch);
            listToReplace.Add(_startingViewModelSelection);

            // The null-conditional operator covers a missing session, so the marketing switch
            // appears only for a signed-in user.
            if (TicketingService.Session?.User != null)
                listToReplace.Add(this.MarketingByMailSwitch);

            listToReplace.AddRange(new MenuItem[]
            {
                new StyledPlaceholderMenuItem(CoreApp),
                new StyledHeaderMenuItem
                {
                    Title = App.GetResString(Module.Ticketing.Text.TICKETING_LICENCES_TITLE),
                    TextSize = textSize,
                    IsBold = true
                }
            });

            // The Touch ID switch is shown only when the fingerprint check reports compatibility.
            if (await FingerprintService.CheckFingerprintCompatibility())
            {
                listToReplace.Add(UseTouchIdSwitch);
            }

            listToReplace.Add(UsePinCodeSwitch);

            // The change and reset buttons reflect the PIN switch state at the moment the list is
            // built.
            if (UsePinCodeSwitch.State)
            {
                listToReplace.AddRange(new MenuItem[]
                {
                    ChangePinButton,
                    ResetPinButton
                });
            }

            // The error-report section, with its spacer and header, appears only when general logs
            // exist.
            if (LogsService.GetLogs(LogsType.General).HasLogs)
            {
                listToReplace.AddRange(new MenuItem[]
                {
                    new StyledPlaceholderMenuItem(CoreApp),
                    new StyledHeaderMenuItem
                    {
                        Title = App.GetResString(Module.Ticketing.Text.TICKETING_SETTING_REACTIVATE_SEND_LOGS),
                        TextSize = textSize,
                        IsBold = true
                    },
                    ErrorReportButton
                });
            }

            listToReplace.Add(DeleteAccountButton);

            // The whole menu is swapped in one call, and then MenuItems change notification is
            // raised for the view.
            List.ReplaceAll(listToReplace);
            OnPropertyChanged(nameof(MenuItems));
        }
    }
}
