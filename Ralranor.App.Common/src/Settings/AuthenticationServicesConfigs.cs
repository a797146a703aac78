/*
 * Builds, once at construction, the text and callbacks that the access-control, PIN and
 * fingerprint services are configured with, and exposes them as three read-only properties. Every
 * user-facing string comes from the resources cache service, so the values are those the cache
 * returns when the object is created. The PIN and fingerprint configs receive GetUserMail as a
 * delegate, and the PIN config also receives AuthenticateForPinReset; the services invoke these
 * later. The reset callback shows a password dialog, logs the user in again through the web API
 * and reports success as a bool.
 */
using System;
using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Settings
{
    public class AuthenticationServicesConfigs
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Both error texts are read by the constructor, so an override runs before any derived
        /// constructor body and must not rely on fields that body sets.
        /// </summary>
        protected virtual ITextResource FingerprintSavingError { get; }
        protected virtual ITextResource PINSavingError => Text.ERROR_SAVING_PIN;

        public AuthenticationServicesConfigs(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService,
            IVasWebApi vasWebApi, IConfiguration configuration, IPlatformService platformService)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            // Must be assigned before any GetResString call below, since that helper reads this
            // field.
            _resourcesCacheService = resourcesCacheService;
            _webApi = vasWebApi;
            var databaseKey = configuration.GetValue<string>(CommonConfigValues.AuthenticationSettingsDbkey);
            // Picks the biometric name by platform: FINGERPRINT on Android and TOUCHID on every
            // other platform; it is then formatted into the fingerprint reason text.
            var usingFingerprint = platformService.GetPlatform() == Platform.Android ? GetResString(Text.FINGERPRINT) : GetResString(Text.TOUCHID);
            AccessControlConfig = new AccessControlConfig
            {
                FingerprintSavingError = GetResString(FingerprintSavingError),
                NotLoggedInError = GetResString(Text.NOT_LOGGED_IN_ERROR),
                PinSavingError = GetResString(PINSavingError),
                UnknownError = GetResString(Text.ALERT_UNKNOWN_ERROR)
            };
            // GetUserMail and AuthenticateForPinReset are passed as method groups, not invoked, so
            // they run only when the PIN service calls them.
            PinServiceConfig = new BasePinServiceConfig
            {
                GetUserMail = GetUserMail,
                AuthenticateForPinReset = AuthenticateForPinReset,
                DataBaseKey = databaseKey,
                SetupPinCodeAdditionalMessageText = GetResString(Text.FIRST_PAYMETHOD_SECURITY_SETUP_EXPLANATION) + Environment.NewLine +
                    GetResString(Text.FIRST_PAYMETHOD_PIN_SETUP),
                SetupPinCodeAdditionalMessageHeader = GetResString(Text.ALERT),
                AlertExecuteActionText = GetResString(Text.YES),
                AlertCancelActionText = GetResString(Text.NO)
            };
            FingerPrintServiceConfig = new FingerPrintServiceConfig(GetUserMail, databaseKey)
            {
                FingerprintAlertHeader = GetResString(Text.ALERT),
                FingerprintAlertMessage = GetResString(Text.FIRST_PAYMETHOD_TOUCH_ID_SETUP),
                FingerprintAlertYesButton = GetResString(Text.YES),
                FingerprintAlertNoButton = GetResString(Text.NO),
                CancelButton = GetResString(Text.CANCEL),
                AuthenticateToContinueText = GetResString(Text.AUTHENTICATE_TO_CONTINUE),
                FingerprintReasonText = string.Format(GetResString(Text.TOUCH_ID_REASON_TEXT), usingFingerprint),
                FingerprintAuthenticationButtonTitle = GetResString(Text.TOUCH_ID_BUTTON_TEXT),
                FallbackText = null
            };
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        public FingerPrintServiceConfig FingerPrintServiceConfig { get; }
        public AccessControlConfig AccessControlConfig { get; }
        public BasePinServiceConfig PinServiceConfig { get; }

        /// <summary>
        /// Reads the email from the ticketing service's session, yielding null if any link in the
        /// chain is missing. The result is wrapped in an already completed task to fit the
        /// asynchronous delegate signature.
        /// </summary>
        private System.Threading.Tasks.Task<string> GetUserMail()
        {
            var ticketingCoreApp = _coreApp.GetService<ITicketingServiceApp>();
            var userMail = ticketingCoreApp?.Session?.Credentials?.Email;

            return System.Threading.Tasks.Task.FromResult(userMail);
        }

        /// <summary>
        /// Returns true only when the user confirms the reset dialog and a direct login with their
        /// email and the entered password succeeds. A missing email, a cancelled dialog or a failed
        /// login returns false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> AuthenticateForPinReset()
        {
            // Uses the web API session, not the ticketing session that GetUserMail reads.
            Credentials cred = _webApi.Session?.Credentials;
            var mail = cred?.Email;
            if (string.IsNullOrWhiteSpace(mail))
            {
                var error = GetResString(Text.ERROR_NOT_LOGGED_IN);
                var pinResetOp = _coreApp.GetService<IInfoDialogViewModel>();
                // The same text serves as both title and message.
                pinResetOp.Setup(error, error, UITestAutomation.ERROR_NOT_LOGGED_IN);
                await _presenter.PresentDialogAsync(pinResetOp);
            }
            else
            {
                var pinResetVm = _coreApp.GetService<IResetPinViewModel>();
                await _presenter.PresentDialogAsync(pinResetVm);

                if (pinResetVm.IsCancelled)
                {
                    return false;
                }

                // The command records its outcome in cmd.Successfull, which is read once Execute
                // completes.
                var command = new AsyncCommand(async (cmd, param) =>
                {
                    var loginResponse = await _webApi.DirectLogin(new Credentials(mail, pinResetVm.Password, null));
                    if (loginResponse.Success)
                    {
                        cmd.Successfull = true;
                        return;
                    }
                    if (loginResponse.Error != null)
                    {
                        cmd.Successfull = false;
                        // no error. Because is covered by login process in webAPI
                        return;
                    }

                    // Reached only when the login neither succeeded nor carried an error, so no
                    // other dialog has explained the failure.
                    var unknownError = GetResString(Text.ALERT_UNKNOWN_ERROR);
                    var unknownErrorDialog = _coreApp.GetService<IInfoDialogViewModel>();
                    unknownErrorDialog.Setup(unknownError, unknownError, UITestAutomation.UNKNOWN_ERROR);
                    await _presenter.PresentDialogAsync(unknownErrorDialog);
                    cmd.Successfull = false;
                    return;
                });
                // Spinner while the login call runs.
                command.AddSpinner(_coreApp, false);
                await command.Execute();
                return command.Successfull;
            }

            return false;
        }
    }
}
