/*
 * Builds the settings screen as a set of switch and button menu items and keeps each one in sync
 * with where its value lives: a key-value database, the ticketing session user, or the PIN and
 * fingerprint services. The constructor runs in three steps: it creates the items, then the
 * commands that close over them, then attaches each command to its item's StateChangedCommand or
 * ButtonCommand. Finally it creates List and the MenuItems data source over it. Subclasses fill
 * List through the abstract UpdateList, and can call UpdateListWithPermissions to add warning
 * buttons for missing location or notification access. OnNotifyPresentationCompletedAsync re-reads
 * the PIN and fingerprint state and rebuilds the list each time the screen is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Abstract base for the settings view model. A subclass must implement UpdateList, which the
    /// commands here call after most changes that can add or remove items.
    /// </summary>
    public abstract class SettingsViewModel : MenuViewModel, ISettingsViewModel
    {
        /// <summary>
        /// The configuration supplies the database key for every persisted setting, so the readers
        /// and the commands below look up the same key through the same CommonConfigValues entry.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly IKeyValueDatabase _database;
        private readonly IPinService _pinService;
        private readonly IPermissionHelper _permissionHelper;

        /// <summary>
        /// Order matters here. Switch states are set in the object initializers before any
        /// StateChangedCommand is attached, so loading the stored values cannot run the commands
        /// that persist them. GetMailAddress is virtual and is called near the end of this
        /// constructor, so an override runs before the derived constructor's body.
        /// </summary>
        public SettingsViewModel(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDatabase,
            IPinService pinService,
            ILogsService logsService,
            IFingerprintService fingerprintService,
            ITicketingServiceApp ticketingServiceApp,
            IUserService userService,
            IPlatformService platformService,
            IPermissionHelper permissionHelper,
            IGlobalCommands globalCommands,
            IConfiguration configuration) : base(coreApp)
        {
            _configuration = configuration;
            _database = keyValueDatabase;
            _pinService = pinService;
            _permissionHelper = permissionHelper;
            LogsService = logsService;
            FingerprintService = fingerprintService;
            TicketingService = ticketingServiceApp;

            // Android uses the biometric wording for both the long and the short name. Every other
            // platform uses the Touch ID texts. The short name is used only in the reset PIN
            // title.
            var fingerPrintDependentValues = platformService.GetPlatform() == Platform.Android;
            var fingerPrintName = GetResString(fingerPrintDependentValues ? Text.BIOMETRIC_AUTHENTICATION : Text.TOUCHID);
            var fingerPrintNameShort = GetResString(fingerPrintDependentValues ? Text.BIOMETRIC_AUTHENTICATION : Text.TOUCHID_SHORT);

            // The three warning buttons are only created here. UpdateListWithPermissions decides
            // whether each one appears in the list.
            LocationPreciseSettingsButton = new StyledActionMenuItem(new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.SettingsItemBackground,
            })
            {
                TestAutomationId = "LocationPreciseSettingsButton",
                Title = GetResString(Text.PRECISE_LOCATION_SERVICE_DISABLED_TITLE),
                SubTitle = GetResString(Text.PRECISE_LOCATION_SERVICE_DISABLED_SUBTITLE),
                TitleImageResource = CommonImageRessource.ICON_WARNING,
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                IsElevated = true,
            };

            LocationSettingsButton = new StyledActionMenuItem(new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.SettingsItemBackground,
            })
            {
                TestAutomationId = "LocationSettingsButton",
                Title = GetResString(Text.LOCATION_SERVICES_DISABLED_TITLE),
                SubTitle = GetResString(Text.LOCATION_SERVICES_DISABLED_SUBTITLE),
                TitleImageResource = CommonImageRessource.ICON_WARNING,
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ShowDivider = false,
                IsElevated = true,
            };
            NotificationsButton = new StyledActionMenuItem(new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.SettingsItemBackground,
            })
            {
                TestAutomationId = "NotificationsSettingsButton",
                Title = GetResString(Text.NOTIFICATION_PERMISSION_DISABLED_TITLE),
                SubTitle = GetResString(Text.NOTIFICATION_PERMISSION_DISABLED_SUBTITLE),
                TitleImageResource = CommonImageRessource.ICON_WARNING,
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                IsElevated = true,
            };

            // A single colors model instance is shared by every switch item below.
            var switchItemColorsModel = new SwitchColorsModel
            {
                BackgroundColor = CommonColor.SettingsItemBackground,
            };

            // The initial states come from the private readers at the bottom of the class. Each
            // reader has its own default when no entry is stored: order confirmation and update
            // info default to on, invoicing and Google data consent to off.
            OrderConfirmationSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "orderConfirmationSwitchAutomationTest",
                Title = GetResString(Text.ORDER_CONFIRMATION),
                SubTitle = GetResString(Text.ORDER_CONFIRMATION_EXPLANATION),
                State = GetCurrentOrderConfirmationSettings(),
            };

            InvoicingSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "invoicingSwitchAutomationTest",
                Title = GetResString(Text.INVOICING),
                SubTitle = GetResString(Text.INVOICING_EXPLANATION),
                State = GetCurrentInvoicingSettings(),
            };

            ShowAppUpdateSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "showAppUpdateSwitchAutomationTest",
                Title = GetResString(Text.SHOW_UPDATE_INFO),
                SubTitle = GetResString(Text.SHOW_UPDATE_INFO_EXPLANATION),
                State = GetCurrentAppUpdateInfoSettings(),
            };

            // The state mirrors the session user's marketing flag. The TouchCommand opens the
            // marketing terms through ITermsHelper, and state changes go to
            // MarketingByMailCommand, which is attached later.
            MarketingByMailSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "marketingByMailSwitchAutomationTest",
                Title = GetResString(Text.ACCEPT_MARKETING),
                SubTitle = GetResString(Text.OPEN_WITH_CLICK),
                State = GetCurrentMarketingByMailSettings(),
                TouchCommand = new AsyncCommand(async () =>
                {
                    await CoreApp.GetService<ITermsHelper>().OpenMarketingByMailCommand();
                })
            };

            ShowRecentTicketGroupSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "showRecentTicketGroupAutomationTest",
                Title = GetResString(Text.SHOW_RECENT_TICKETS),
                SubTitle = GetResString(Text.SHOW_RECENT_TICKETS_DESCRIPTION),
                State = GetRecentTicketsSettings(),
            };

            // The touch ID and PIN switches get no State here. OnNotifyPresentationCompletedAsync
            // sets both from the services when the screen is presented.
            UseTouchIdSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "userTouchIdSwitchAutomationTest",
                Title = string.Format(GetResString(Text.USE_TOUCH_ID_TITLE), fingerPrintName),
                SubTitle = string.Format(GetResString(Text.USE_TOUCH_ID_SUBTITLE), fingerPrintName),
            };

            UsePinCodeSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "userPinCodeSwitchAutomationTest",
                Title = GetResString(Text.USE_PIN_CODE_TITLE),
                SubTitle = GetResString(Text.USE_PIN_CODE_SUBTITLE),
            };

            GoogleMapsSwitch = new StyledSwitchMenuItem(switchItemColorsModel)
            {
                TestAutomationId = "googleMapsSwitchAutomationTest",
                Title = GetResString(Text.SETTINGS_GOOGLE_MAPS_TITLE),
                SubTitle = GetResString(Text.SETTINGS_GOOGLE_MAPS_SUBTITLE),
                State = GetCurrentGoogleDataConsentSetting(),
            };

            ChangePinButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "changePinButtonAutomationTest",
                Title = GetResString(Text.CHANGE_PIN),
            };

            ResetPinButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "resetPinButtonAutomationTest",
                Title = string.Format(GetResString(Text.RESET_PIN_HEADER), fingerPrintNameShort),
            };

            ErrorReportButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "errorReportButtonAutomationTest",
                Title = GetResString(Text.SEND_ERROR_LOGS),
            };

            // The delete account button is the only item whose command is created inline instead
            // of in the wiring block below. It uses the destructive colors and passes false to
            // DeleteAccount.
            DeleteAccountButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DESTRUCTIVE)
            {
                Title = GetResString(Text.DELETE_ACCOUNT),
                ButtonCommand = new AsyncCommand(async () =>
                {
                    await userService.DeleteAccount(false);
                }),
            };

            // Runs the PIN setup flow and maps its result to a dialog message and a UI test id.
            // Success and the three error codes produce a message. Cancel, PinsNotEqual and
            // PinInvalid leave the message empty, so no dialog is shown. Any other value throws
            // ArgumentOutOfRangeException.
            ChangePinCommand = new AsyncCommand(ChangePinButton, async () =>
            {
                var requestResult = string.Empty;
                var openSetupPinResult = await _pinService.SetupPinCode(false, null);
                // The id defaults to the success id. Only the error cases overwrite it, so a
                // Success result keeps PIN_CHANGED_SUCCESSFULLY.
                UITestAutomation.Id uiTestAutomation = UITestAutomation.PIN_CHANGED_SUCCESSFULLY;

                switch (openSetupPinResult)
                {
                    case SetupPinCodes.Success:
                        {
                            requestResult = GetResString(Text.PIN_CHANGED_SUCCESSFULLY);
                            break;
                        }

                    case SetupPinCodes.NotLoggedIn:
                        {
                            requestResult = GetResString(Text.NOT_LOGGED_IN_ERROR);
                            uiTestAutomation = UITestAutomation.ERROR_NOT_LOGGED_IN;
                            break;
                        }

                    case SetupPinCodes.UnknownOrUnhandledServerError:
                        {
                            requestResult = GetResString(Text.ALERT_UNKNOWN_ERROR);
                            uiTestAutomation = UITestAutomation.UNKNOWN_ERROR;
                            break;
                        }

                    case SetupPinCodes.RequestError:
                        {
                            requestResult = GetResString(Text.ERROR_SAVING_PIN);
                            uiTestAutomation = UITestAutomation.ERROR_SAVING_PIN;
                            break;
                        }

                    case SetupPinCodes.Cancel:
                        break;

                    case SetupPinCodes.PinsNotEqual:
                        break;

                    case SetupPinCodes.PinInvalid:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The empty message is the signal that no dialog is wanted. This is why the silent
                // cases above only break.
                if (requestResult != string.Empty)
                {
                    var infoDialogViewModel = CoreApp.GetService<IInfoDialogViewModel>();
                    // The same text is passed as both of the first two Setup arguments.
                    infoDialogViewModel.Setup(requestResult, requestResult, uiTestAutomation, -1);
                    await Presenter.PresentDialogAsync(infoDialogViewModel);
                }

                // Whatever the setup result, the switch is re-synced from the service's answer, so
                // a cancelled or failed change still leaves it showing the real PIN state.
                var isPinUsed = await _pinService.IsPinUsed();
                await UsePinCodeSwitch.ChangeStateProgrammatically(isPinUsed == IsPinUsedCodes.Yes);
            });

            // Does nothing unless the PIN switch is on. When ResetPin reports that a reset
            // happened, both the PIN and the touch ID switches are turned off programmatically,
            // and then UpdateList rebuilds the items.
            ResetPinCommand = new AsyncCommand(ResetPinButton, async () =>
            {
                if (UsePinCodeSwitch.State)
                {
                    var resetHappened = await _pinService.ResetPin();
                    if (resetHappened)
                    {
                        await UsePinCodeSwitch.ChangeStateProgrammatically(false, false);
                        await UseTouchIdSwitch.ChangeStateProgrammatically(false, false);
                        await UpdateList();
                    }
                }
            });

            // Stores the switch state as a SettingDbEntry whose Id is the same configuration key
            // it is saved under. GetCurrentOrderConfirmationSettings reads it back from that key.
            OrderConfirmationSettingCommand = new AsyncCommand(OrderConfirmationSwitch, async (s, param) =>
            {
                var key = _configuration.GetValue<string>(CommonConfigValues.SettingsOrderConfirmationDbKey);
                var orderConfirmationEntry = new SettingDbEntry { Id = key, IsUsed = OrderConfirmationSwitch.State };
                await _database.SetValueAsync(key, orderConfirmationEntry);
            });

            InvoicingSettingCommand = new AsyncCommand(InvoicingSwitch, async (s, param) =>
            {
                // Turning invoicing on requires a home address on the session user. When none
                // exists, a message asks the user to create one, and only result 0 (the OK button)
                // starts the address creation. The address check is then repeated. Example: the
                // user turns invoicing on and picks Cancel, so no home address exists, State
                // becomes false and the entry is saved with IsUsed false.
                if (
                        InvoicingSwitch.State
                        && TicketingService.Session.User.Addresses.FirstOrDefault(a =>
                            a.AddressType == AddressType.HomeAddress) == null
                    )
                {
                    var message = GetResString(Text.CREATE_NEW_ADDRESS__FROM_WALLET_DIALOG);
                    var header = GetResString(Text.ALERT);
                    var buttonLabel = GetResString(Text.OK);
                    var cancelLauncherName = GetResString(Text.CANCEL);

                    var resultDelete = await Presenter.ShowMessageAsync(
                        message,
                        header,
                        UITestAutomation.CREATE_NEW_ADDRESS__FROM_WALLET,
                        buttonLabel, cancelLauncherName);
                    switch (resultDelete)
                    {
                        case 0:
                            {
                                await userService.CreateNewAddressWithUserInteraction(false);
                                break;
                            }
                    }

                    if (TicketingService.Session.User.Addresses.FirstOrDefault(a =>
                        a.AddressType == AddressType.HomeAddress) == null)
                    {
                        // Because this reset happens before the entry is built, the value saved
                        // below is false and not the value the user chose.
                        InvoicingSwitch.State = false;
                    }
                }

                // The entry is saved on every change, including when the switch is turned off.
                var key = _configuration.GetValue<string>(CommonConfigValues.SettingsInvoicingDbKey);
                var invoicingEntry = new SettingDbEntry { Id = key, IsUsed = InvoicingSwitch.State };
                await _database.SetValueAsync(key, invoicingEntry);
            });

            ShowAppUpdateSettingCommand = new AsyncCommand(ShowAppUpdateSwitch, async (s, param) =>
            {
                var key = _configuration.GetValue<string>(CommonConfigValues.SettingsShowAppUpdateInfoDbKey);
                var appUpdateEntry = new SettingDbEntry { Id = key, IsUsed = ShowAppUpdateSwitch.State };
                await _database.SetValueAsync(key, appUpdateEntry);
            });

            // Saves the marketing consent to the server. An inner command copies the session
            // user's fields into a new User and replaces only the marketing flag and its
            // acceptance date, which is the current server time from ITimeService. The inner
            // command is handed to the command progress view model and then executed.
            MarketingByMailCommand = new AsyncCommand(MarketingByMailSwitch, async (s, param) =>
            {
                var updateCommand = new AsyncCommand(async (marketingUpdateCmd, cmdParam) =>
                {
                    // StatusCode and Successfull are set on the inner command itself. This is the
                    // command that the progress view model receives.
                    marketingUpdateCmd.StatusCode = Text.TERMS_UPDATE_SAVE_DATA;
                    var userToChange = new User()
                    {
                        Addresses = TicketingService.Session.User.Addresses,
                        BirthDate = TicketingService.Session.User.BirthDate,
                        SocialPassNumber = TicketingService.Session.User.SocialPassNumber,
                        ApprenticeCardNumber = TicketingService.Session.User.ApprenticeCardNumber,
                        LastName = TicketingService.Session.User.LastName,
                        FirstName = TicketingService.Session.User.FirstName,
                        PhoneNumber = TicketingService.Session.User.PhoneNumber,
                        Addition = TicketingService.Session.User.Addition,
                        Gender = TicketingService.Session.User.Gender,
                        DataProtectionRulesAcceptanceDate = TicketingService.Session.User.DataProtectionRulesAcceptanceDate,
                        DataProtectionRulesAccepted = TicketingService.Session.User.DataProtectionRulesAccepted,
                        GeneralTermsAndConditionsAcceptanceDate = TicketingService.Session.User.GeneralTermsAndConditionsAcceptanceDate,
                        GeneralTermsAndConditionsAccepted = TicketingService.Session.User.GeneralTermsAndConditionsAccepted,
                        MarketingByMailAcceptanceDate = CoreApp.GetService<ITimeService>().CurrentServerTime,
                        MarketingByMailAccepted = MarketingByMailSwitch.State
                    };

                    // Email is not part of the initializer and is copied here through a cast of
                    // the session user to User.
                    userToChange.Email = ((User)TicketingService.Session.User)?.Email;

                    var result = await TicketingService.ChangeUserData(userToChange);

                    // the back-end does not provide the date in the success result, so the same date value as sent
                    // within the request needs to be used
                    if (result.Success &&
                        userToChange.MarketingByMailAcceptanceDate !=
                        TicketingService.Session.User.MarketingByMailAcceptanceDate)
                    {
                        // The mismatch is only logged. The inner command is still marked
                        // successful below.
                        CoreApp.AppLog.Error("MarketingByMailAcceptanceData not saved correctly");
                    }

                    if (result.Success)
                    {
                        marketingUpdateCmd.Successfull = true;
                    }
                    else
                    {
                        marketingUpdateCmd.Successfull = false;
                        marketingUpdateCmd.StatusCode = Text.TERMS_UPDATE_SAVE_DATA_ERROR;
                        // On failure the error status code is set first, and the switch is flipped
                        // back only after a 2000 ms pause. The flip negates the current State, so
                        // it restores the previous value only if State still holds the user's
                        // choice.
                        await Task.Delay(2000);
                        MarketingByMailSwitch.State = !MarketingByMailSwitch.State;
                    }
                });
                // The progress view model is given the command before Execute is awaited.
                var statusCommand = CoreApp.GetService<ICommandProgressViewModel>();
                statusCommand.Command = updateCommand;
                await updateCommand.Execute();
            });

            // Back dismisses this view model through the presenter as a dialog.
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.SETTINGS);

            // Unlike the other settings, this one is stored as a BoolDatabaseEntry. After saving,
            // the ticket shop is reloaded if an ICommonProductService can be resolved; the
            // null-conditional skips the call otherwise.
            ShowRecentTicketsGroupCommand = new AsyncCommand(ShowRecentTicketGroupSwitch, async (s, param) =>
            {
                var key = _configuration.GetValue<string>(CommonConfigValues.SettingsShowRecentTicketsGroupDbKey);
                var recentTicketGroupEntry = new BoolDatabaseEntry { Value = ShowRecentTicketGroupSwitch.State };
                await _database.SetValueAsync(key, recentTicketGroupEntry);
                CoreApp.GetService<ICommonProductService>()?.ReloadTicketShop();
            });

            // Touch ID depends on the PIN. If the PIN switch is off, it is turned on first. The
            // fingerprint state is changed only when the service then reports that a PIN is in
            // use. Otherwise nothing more happens and the touch ID switch keeps the state the user
            // gave it.
            UseTouchIdCommand = new AsyncCommand(UseTouchIdSwitch, async (s, param) =>
            {
                if (!UsePinCodeSwitch.State)
                {
                    await UsePinCodeSwitch.ChangeStateProgrammatically(true, true);
                }

                if (await _pinService.IsPinUsed() == IsPinUsedCodes.Yes)
                {
                    var changeFingerprintUsageStateCodes =
                        await FingerprintService.ChangeFingerprintUsageState(UseTouchIdSwitch.State, true);

                    // The usage state is read after the change attempt, so the error branches
                    // reset the switch to what the service actually reports and not to the user's
                    // request.
                    var isFingerPrintUsed = await FingerprintService.IsFingerPrintUsed() == FingerPrintControlCodes.Success;

                    // Result handling: transient or invalid results resync the switch to the
                    // service state. OS-disabled or unavailable fingerprints turn it off and
                    // rebuild the list. A cancel leaves it unchanged. Success raises
                    // InvalidEnumArgumentException, while FingerPrintNotInstalled and any unlisted
                    // code raise ArgumentOutOfRangeException.
                    switch (changeFingerprintUsageStateCodes)
                    {
                        case FingerPrintControlCodes.NotCanceledProperly:
                        case FingerPrintControlCodes.Retry:
                        case FingerPrintControlCodes.LockedOut:
                        case FingerPrintControlCodes.UnknownError:
                        case FingerPrintControlCodes.InvalidResultError:
                        case FingerPrintControlCodes.InvalidCall:
                            await UseTouchIdSwitch.ChangeStateProgrammatically(isFingerPrintUsed);
                            break;

                        case FingerPrintControlCodes.TouchIdDeactivatedPerOsSetting:
                        case FingerPrintControlCodes.FingerPrintNotAvailable:
                            await UseTouchIdSwitch.ChangeStateProgrammatically(false, false);
                            await UpdateList();
                            break;

                        case FingerPrintControlCodes.FingerPrintNotInstalled:
                        default:
                            throw new ArgumentOutOfRangeException();

                        case FingerPrintControlCodes.FingerPrintCanceled:
                            break;

                        case FingerPrintControlCodes.Success:
                            throw new InvalidEnumArgumentException();

                        case FingerPrintControlCodes.ErrorDeleteFingerPrintKeys:
                            {
                                await UseTouchIdSwitch.ChangeStateProgrammatically(isFingerPrintUsed);
                                var errorMessage = GetResString(Text.FINGERPRINT_BLOCKED_ANDROID);
                                // The blocked message defaults to the Android text and is replaced
                                // only on iOS.
                                if (platformService.GetPlatform() == Platform.iOS)
                                {
                                    errorMessage = GetResString(Text.FINGERPRINT_BLOCKED_IOS);
                                }

                                var infoDialogViewModel = CoreApp.GetService<IInfoDialogViewModel>();
                                infoDialogViewModel.Setup(errorMessage, errorMessage, UITestAutomation.FINGERPRINT_BLOCKED, -1);
                                await Presenter.PresentDialogAsync(infoDialogViewModel);
                                break;
                            }
                    }
                }
            });

            // The return code of ChangePinUsageState does not drive the UI. The switch is set from
            // a fresh IsPinUsed query instead. The touch ID switch is re-synced only when the PIN
            // ends up unused, and the list is rebuilt in every case.
            UsePinCodeCommand = new AsyncCommand(UsePinCodeSwitch, async (s, param) =>
            {
                var pinUsageCode =
                    await _pinService.ChangePinUsageState(UsePinCodeSwitch.State);

                var pinIsUsed = await _pinService.IsPinUsed() == IsPinUsedCodes.Yes;
                var useFingerprint = await FingerprintService.IsFingerPrintUsed() == FingerPrintControlCodes.Success;

                await UsePinCodeSwitch.ChangeStateProgrammatically(pinIsUsed);

                if (!pinIsUsed)
                {
                    await UseTouchIdSwitch.ChangeStateProgrammatically(useFingerprint);
                }

                await UpdateList();
            });

            GoogleMapsCommand = new AsyncCommand(GoogleMapsSwitch, async (s, param) =>
            {
                var key = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);
                var googleDataConsentEntry = new SettingDbEntry { Id = key, IsUsed = GoogleMapsSwitch.State };
                await _database.SetValueAsync(key, googleDataConsentEntry);
            });

            // The error log command comes from the global commands. It uses the address returned
            // by GetMailAddress, which subclasses can override.
            SendErrorLogsCommand = globalCommands.CreateErrorLogsSendCommand(GetMailAddress(), ErrorReportButton);
            // Each permission button calls GrantPermission with RequestState.Show for its
            // permission and then awaits UpdateList, so the items are rebuilt after the user
            // returns.
            ShowLocationSystemSettingsCommand = new AsyncCommand(LocationSettingsButton, async (s, param) =>
            {
                await _permissionHelper.GrantPermission(Permission.Location, RequestState.Show);
                await UpdateList();
            });
            ShowLocationPreciseSystemSettingsCommand = new AsyncCommand(LocationSettingsButton, async (s, param) =>
            {
                await _permissionHelper.GrantPermission(Permission.LocationPrecise, RequestState.Show);
                await UpdateList();
            });
            ShowNotificationSettingsCommand = new AsyncCommand(LocationSettingsButton, async (s, param) =>
            {
                await _permissionHelper.GrantPermission(Permission.Notification, RequestState.Show);
                await UpdateList();
            });

            // Commands are attached only after all of them exist. Changing a switch or pressing a
            // button before this point runs nothing.
            OrderConfirmationSwitch.StateChangedCommand = OrderConfirmationSettingCommand;
            InvoicingSwitch.StateChangedCommand = InvoicingSettingCommand;
            ShowRecentTicketGroupSwitch.StateChangedCommand = ShowRecentTicketsGroupCommand;
            UseTouchIdSwitch.StateChangedCommand = UseTouchIdCommand;
            UsePinCodeSwitch.StateChangedCommand = UsePinCodeCommand;
            ShowAppUpdateSwitch.StateChangedCommand = ShowAppUpdateSettingCommand;
            MarketingByMailSwitch.StateChangedCommand = MarketingByMailCommand;
            GoogleMapsSwitch.StateChangedCommand = GoogleMapsCommand;
            ChangePinButton.ButtonCommand = ChangePinCommand;
            ResetPinButton.ButtonCommand = ResetPinCommand;
            ErrorReportButton.ButtonCommand = SendErrorLogsCommand;
            LocationSettingsButton.ButtonCommand = ShowLocationSystemSettingsCommand;
            LocationPreciseSettingsButton.ButtonCommand = ShowLocationPreciseSystemSettingsCommand;
            NotificationsButton.ButtonCommand = ShowNotificationSettingsCommand;

            // List is created last and wrapped by MenuItems. The subclass UpdateList fills List,
            // and the data source exposes its contents.
            List = new ObservableList<MenuItem>();

            MenuItems = new InMemoryDataSource<MenuItem>(List);
        }

        protected ILogsService LogsService { get; }
        protected IFingerprintService FingerprintService { get; }
        protected ITicketingServiceApp TicketingService { get; }
        protected ObservableList<MenuItem> List { get; }
        /// <summary>
        /// Called after PIN, fingerprint and permission changes and on each presentation.
        /// Implementations are expected to rebuild List.
        /// </summary>
        protected abstract Task UpdateList();

        public StyledButtonMenuItem ChangePinButton { get; }
        public StyledButtonMenuItem ErrorReportButton { get; }
        public StyledButtonMenuItem DeleteAccountButton { get; }
        public StyledButtonMenuItem ResetPinButton { get; }

        /// <summary>
        /// These are exposed as ButtonItem, although they are built as StyledActionMenuItem
        /// instances.
        /// </summary>
        public ButtonItem LocationSettingsButton { get; }
        public ButtonItem LocationPreciseSettingsButton { get; }
        public ButtonItem NotificationsButton { get; }

        public SwitchItem InvoicingSwitch { get; }
        public SwitchItem OrderConfirmationSwitch { get; }
        public SwitchItem ShowAppUpdateSwitch { get; }
        public SwitchItem MarketingByMailSwitch { get; }
        public SwitchItem ShowRecentTicketGroupSwitch { get; }
        public SwitchItem UsePinCodeSwitch { get; }
        public SwitchItem UseTouchIdSwitch { get; }
        public SwitchItem GoogleMapsSwitch { get; }

        private ICommand ChangePinCommand { get; }
        private ICommand InvoicingSettingCommand { get; }
        private ICommand OrderConfirmationSettingCommand { get; }
        private ICommand ResetPinCommand { get; }
        private ICommand SendErrorLogsCommand { get; }
        private ICommand ShowAppUpdateSettingCommand { get; }
        private ICommand MarketingByMailCommand { get; }
        private ICommand ShowRecentTicketsGroupCommand { get; }
        private ICommand UsePinCodeCommand { get; }
        private ICommand UseTouchIdCommand { get; }
        private ICommand GoogleMapsCommand { get; }
        private ICommand ShowLocationSystemSettingsCommand { get; }
        private ICommand ShowLocationPreciseSystemSettingsCommand { get; }
        private ICommand ShowNotificationSettingsCommand { get; }

        /// <summary>
        /// Runs each time the screen is presented. The fingerprint switch is on only when the
        /// service returns Success, and the PIN switch only when IsPinUsed returns Yes. The list is
        /// rebuilt after both are set.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            UseTouchIdSwitch.State = (await FingerprintService.IsFingerPrintUsed()) ==
                                     FingerPrintControlCodes.Success;
            UsePinCodeSwitch.State = (await _pinService.IsPinUsed()) == IsPinUsedCodes.Yes;
            await UpdateList();
        }

        /// <summary>
        /// Appends warning items to the given list and never clears it. Location shows at most one
        /// button: the general one when GPS is off or permission is refused, otherwise the precise
        /// one when the location is not precise. Example: GPS on, permission granted, imprecise
        /// location, notifications requestable but refused gives the precise button, the
        /// notification button, then one placeholder.
        /// </summary>
        protected async Task UpdateListWithPermissions(IList<MenuItem> listToReplace)
        {
            var locationProvider = CoreApp.GetService<ILocationProvider>();
            var permissionHelper = CoreApp.GetService<IPermissionHelper>();

            var anyPermissionButtonAdded = false;
            // The negation means gpsStatus is true when GPS is off. In that case the ||
            // short-circuits and no location permission request is made.
            var gpsStatus = !await locationProvider.GetGpsStatus();
            if (gpsStatus || !(await permissionHelper.GrantPermission(Permission.Location, RequestState.Request)).PermissionGranted)
            {
                anyPermissionButtonAdded = true;
                listToReplace.Add(LocationSettingsButton);
            }
            else if (!locationProvider.IsPreciseLocation) {
                anyPermissionButtonAdded = true;
                listToReplace.Add(LocationPreciseSettingsButton);
            }

            // The notification permission is requested only when IsRequestablePermission allows
            // it. Otherwise no notification button is added.
            var canRequestPermission = permissionHelper.IsRequestablePermission(Permission.Notification);
            if (canRequestPermission && !(await permissionHelper.GrantPermission(Permission.Notification, RequestState.Request)).PermissionGranted) {
                anyPermissionButtonAdded = true;
                listToReplace.Add(NotificationsButton);
            }

            // The placeholder is added once, after the last warning button, and only when at least
            // one warning button was added.
            if (anyPermissionButtonAdded)
            {
                listToReplace.Add(new StyledPlaceholderMenuItem(CoreApp));
            }
        }

        /// <summary>
        /// Defaults to the help email support text. This is called from the base constructor, so an
        /// override must not rely on state set in a derived constructor.
        /// </summary>
        protected virtual string GetMailAddress() => GetResString(Text.HELP_EMAIL_SUPPORT);

        /// <summary>
        /// A missing entry counts as enabled, so update info is shown until the user turns it off.
        /// </summary>
        private bool GetCurrentAppUpdateInfoSettings()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsShowAppUpdateInfoDbKey);
            var operationEntry = _database.GetValue<SettingDbEntry>(key);

            return operationEntry == null || operationEntry.IsUsed;
        }

        /// <summary>
        /// Evaluates to false when there is no session or no user.
        /// </summary>
        private bool GetCurrentMarketingByMailSettings() => TicketingService.Session?.User?.MarketingByMailAccepted ?? default;

        /// <summary>
        /// A missing entry counts as disabled.
        /// </summary>
        private bool GetCurrentInvoicingSettings()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsInvoicingDbKey);
            var operationEntry = _database.GetValue<SettingDbEntry>(key);
            return operationEntry != null && operationEntry.IsUsed;
        }

        /// <summary>
        /// A missing entry counts as enabled.
        /// </summary>
        private bool GetCurrentOrderConfirmationSettings()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsOrderConfirmationDbKey);
            var operationEntry = _database.GetValue<SettingDbEntry>(key);
            return operationEntry == null || operationEntry.IsUsed;
        }

        /// <summary>
        /// An obsolete plain nullable bool stored under the key takes precedence. Otherwise the
        /// BoolDatabaseEntry value written by ShowRecentTicketsGroupCommand is used, and the result
        /// is false when neither value exists.
        /// </summary>
        private bool GetRecentTicketsSettings()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsShowRecentTicketsGroupDbKey);
            var operationEntry = _database.GetObsoleteValue<bool?>(key) ?? _database.GetValue<BoolDatabaseEntry>(key)?.Value;
            return operationEntry ?? default;
        }

        /// <summary>
        /// A missing entry counts as no consent, so the Google Maps switch starts off.
        /// </summary>
        private bool GetCurrentGoogleDataConsentSetting()
        {
            var key = _configuration.GetValue<string>(CommonConfigValues.SettingsGoogleDataConsent);
            var operationEntry = _database.GetValue<SettingDbEntry>(key);
            return operationEntry != null && operationEntry.IsUsed;
        }
    }
}
