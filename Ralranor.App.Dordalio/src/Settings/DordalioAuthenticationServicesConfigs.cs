/*
 * Supplies the PIN, fingerprint and access-control settings used by the shared authentication
 * services. The constructor resolves the web API and the configured PIN key once, and fills all
 * three configs with resolved resource strings. It also gives the PIN config delegates that are
 * called later to read the user's mail, build the PIN view models and check the password before a
 * PIN reset. The PIN and fingerprint configs share the same PIN key and mail lookup. The two
 * provider interfaces expose only the access-control and PIN configs; the fingerprint config is
 * reached only through its public property.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.PinViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.Services.AuthenticationServices;
using IPinAuthenticationViewModel = Ralranor.App.Core.Contracts.IPinAuthenticationViewModel;
using IPinSetupViewModel = Ralranor.App.Core.Contracts.IPinSetupViewModel;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioAuthenticationServicesConfigs : IPinServiceConfigProvider, IAccessControlConfigProvider
    {
        readonly IAppContext _app;
        readonly IVasWebApi _webApi;

        public FingerPrintServiceConfig WtaFingerPrintServiceConfig { get; }
        public AccessControlConfig WtaAccessControlConfig { get; }
        public BasePinServiceConfig WtaPinServiceConfig { get; }

        /// <summary>
        /// Explicit interface members hand out the same instances as the public properties, which
        /// are built once in the constructor.
        /// </summary>
        BasePinServiceConfig IPinServiceConfigProvider.PinServiceConfig => WtaPinServiceConfig;
        AccessControlConfig IAccessControlConfigProvider.AccessControlConfig => WtaAccessControlConfig;

        public DordalioAuthenticationServicesConfigs(IAppContext app)
        {
            _app = app ?? throw new ArgumentNullException(nameof(app));
            _webApi = app.Resolve<IVasWebApi>() ?? throw new ArgumentNullException("webApi is null");
            // The same value becomes the PIN config's DataBaseKey and the fingerprint config's key
            // argument, so both configs work with one key.
            var pinKey = _app.Resolve<IConfiguration>().GetValue<string>(CommonConfigValues.GENERAL_PIN_KEY);

            // The iOS or Android reason text only fills the format argument of the fingerprint
            // reason string below; any platform other than iOS gets the Android text.
            var platform = _app.Resolve<IPlatformService>().GetPlatform() == Platform.Ios ? _app.GetResString(Text.LOGIN_AUTHENTICATE_SETTINGS_REASON_FINGERPRINT_IOS) : _app.GetResString(Text.LOGIN_AUTHENTICATE_SETTINGS_REASON_FINGERPRINT_DROID);

            WtaAccessControlConfig = new AccessControlConfig
            {
                FingerprintSavingError = _app.GetResString(DordalioText.ERROR_SAVING_FINGERPRINT),
                NotLoggedInError = _app.GetResString(Text.NOT_LOGGED_IN),
                PinSavingError = _app.GetResString(Text.ERROR_SAVING_PIN),
                UnknownError = _app.GetResString(Text.UNKNOWN_ERROR)
            };

            WtaPinServiceConfig = new BasePinServiceConfig()
            {
                GetUserMail = GetUserMail,
                CreatePinSetupViewModel = CreatePinSetupViewModel,
                CreatePinAuthenticationViewModel = CreatePinAuthenticationViewModel,
                AuthenticateForPinReset = AuthenticateForPinReset,
                DataBaseKey = pinKey,
                SetupPinCodeAdditionalMessageText = _app.GetResString(Text.INFO_PIN_SETUP_MESSAGE) + Environment.NewLine + _app.GetResString(Text.INFO_PIN_SETUP_MESSAGE_2),
                SetupPinCodeAdditionalMessageHeader = _app.GetResString(Text.INFOS),
                AlertExecuteActionText = _app.GetResString(Text.YES),
                AlertCancelActionText = _app.GetResString(Text.NO)
            };

            WtaFingerPrintServiceConfig = new FingerPrintServiceConfig(GetUserMail, pinKey)
            {
                FingerprintAlertHeader = _app.GetResString(Text.INFOS),
                FingerprintAlertMessage = _app.GetResString(Text.FINGERPRINT_ENABLE_MESSAGE_TEXT),
                FingerprintAlertYesButton = _app.GetResString(Text.YES),
                FingerprintAlertNoButton = _app.GetResString(Text.NO),
                CancelButton = _app.GetResString(Text.CANCEL),
                AuthenticateToContinueText = _app.GetResString(Text.YOU_ARE_NOT_LOGGED_IN),
                FingerprintReasonText = string.Format(_app.GetResString(Text.LOGIN_AUTHENTICATE_SETTINGS_REASON), platform),
                FingerprintAuthenticationButtonTitle = _app.GetResString(Text.LOGIN_AUTHENTICATE_SETTINGS_BUTTON),
                FallbackText = null
            };
        }

        Task<string> GetUserMail()
        {
            // Any link in the chain may be null, and the result is then null, returned as an
            // already completed task rather than an exception.
            var result = _app.Resolve<ITicketingService>()?.Session?.Credentials?.Email;
            return Task.FromResult(result);
        }

        Task<IPinAuthenticationViewModel> CreatePinAuthenticationViewModel(int pinLength, string currentPin)
        {
            // The Common interface is resolved because it has the settable CurrentPin and
            // PinLength; the object is returned as the Core interface the config expects, and the
            // as-cast yields null if it does not implement that interface.
            var vm = _app.Resolve<Common.ViewModels.PinViewModels.IPinAuthenticationViewModel>();
            vm.CurrentPin = currentPin;
            vm.PinLength = pinLength;
            return Task.FromResult(vm as IPinAuthenticationViewModel);
        }

        Task<IPinSetupViewModel> CreatePinSetupViewModel(int pinLength, bool changePin)
        {
            var vm = _app.Resolve<Common.ViewModels.PinViewModels.IPinSetupViewModel>();
            vm.PinLength = pinLength;
            // changePin true gives the change-PIN header and false the set-PIN header; Header
            // receives the text key itself, not a resolved string.
            vm.Header = changePin ? Text.LOGIN_PIN_CHANGE : Text.LOGIN_SET_PIN;
            return Task.FromResult(vm as IPinSetupViewModel);
        }

        async Task<bool> AuthenticateForPinReset()
        {
            // Unlike GetUserMail, this mail comes from the web API session; with no usable mail
            // the user is told to log in and the method returns false without showing the reset
            // dialog.
            var credentials = _webApi.Session?.Credentials;
            var mail = credentials?.Email;
            if (string.IsNullOrWhiteSpace(mail))
            {
                var message = _app.GetResString(Text.INFO_PLEASE_LOGIN);

                var infoDialog = _app.Resolve<IInfoDialogViewModel>();
                infoDialog.Setup(
                        message,
                        message,
                        UITestAutomation.ERROR_NOT_LOGGED_IN);
                await _app.Presenter.PresentDialogAsync(infoDialog, null);

                return false;
            }

            // The awaited call finishes when PresentDialogAsync completes, and IsCancelled then
            // decides whether the password check runs at all.
            var pinResetVm = _app.Resolve<IResetPinViewModel>();
            await _app.Presenter.PresentDialogAsync(pinResetVm, null);

            if (pinResetVm.IsCancelled)
                return false;

            // The login runs inside an AsyncCommand whose StatusCode and Successfull carry
            // progress and outcome; every branch sets Successfull, which the method returns once
            // Execute completes.
            var cmd = new AsyncCommand(async (cmd2, param) =>
            {
                cmd2.StatusCode = Text.PLEASE_WAIT;
                var result = await _webApi.DirectLogin(new Credentials(mail, pinResetVm.Password, null));
                // A successful direct login with the session mail and the entered password is the
                // only path that makes the method return true.
                if (result.Success)
                {
                    cmd2.Successfull = true;
                }

                else
                {
                    // A failure that carries an Error returns false with no dialog here, while a
                    // failure without one first shows the unknown-error dialog.
                    if (result.Error != null)
                    {
                        cmd2.Successfull = false;
                        return;
                    }
                    else
                    {
                        var message = _app.GetResString(Text.UNKNOWN_ERROR);

                        var infoDialog = _app.Resolve<IInfoDialogViewModel>();
                        infoDialog.Setup(
                                message,
                                message,
                                UITestAutomation.UNKNOWN_ERROR);
                        await _app.Presenter.PresentDialogAsync(infoDialog, null);

                        cmd2.Successfull = false;
                        return;
                    }
                }
                return;
            });

            var cmdViewModel = _app.Resolve<ICommandProgressViewModel>();
            cmdViewModel.Command = cmd;

            await cmd.Execute();

            return cmd.Successfull;
        }
    }
}
