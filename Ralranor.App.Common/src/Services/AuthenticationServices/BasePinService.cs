/*
 * Stores one PIN and one "PIN is used" flag per user mail address, as a list of entries under a
 * single key of a key-value store, and runs the dialogs that set up or check that PIN. Every
 * public operation first gets the current user's mail from the config and finds that user's entry
 * by exact mail equality. Any change writes the whole list back. Each step returns its own result
 * enum, and the conversion methods at the end map these to the enum of the calling operation.
 * Removing the PIN also turns off fingerprint use when the fingerprint service reports
 * FingerPrintUsedAndNotDetected.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.UserTracking;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Services.AuthenticationServices
{
    using ViewModels.PinViewModels;
    using Module.Ticketing;

    /// <summary>
    /// The basic PIN service implementation
    /// </summary>
    public class BasePinService : IPinService
    {
        /// <summary>
        /// Shows the optional permission message and presents the PIN dialogs. Results are read
        /// from the view models once the awaited presentation returns.
        /// </summary>
        private readonly IPresenter _presenter;

        private readonly BasePinServiceConfig _config;

        private readonly IKeyValueDatabase _database;

        private readonly IFingerprintService _fingerprintService;

        /// <summary>
        /// Optional and may be null. It is passed to ShowMessageAsync as it stands.
        /// </summary>
        private readonly IUserTracker _userTracker;

        private readonly IFeatureFlags _featureFlags;

        /// <summary>
        /// Optional and may be null. A page path is fetched only when it, the tracker and the
        /// HasUserTracker flag are all present.
        /// </summary>
        private readonly IUserTrackerPageAssociation _pageAssociation;

        /// <summary>
        /// Resolves the PIN view models before each dialog.
        /// </summary>
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Constructor with mandatory services
        /// </summary>
        public BasePinService(ICoreApp coreApp, IPresenter presenter, IKeyValueDatabase keyValueDatabase, IFingerprintService fingerprintService, IPinServiceConfigProvider pinServiceConfigProvider, IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _fingerprintService = fingerprintService;
            // The config is read once, here. Later changes to the provider's PinServiceConfig are
            // not seen by this instance.
            _config = pinServiceConfigProvider.PinServiceConfig;
            _database = keyValueDatabase;
            _featureFlags = featureFlags;
            _userTracker = userTracker;
            _pageAssociation = pageAssociation;
        }

        /// <summary>
        /// Predicates if the PIN is used
        /// </summary>
        public async Task<IsPinUsedCodes> IsPinUsed()
        {
            // A null mail gives UnForeseenError, not False. This is how callers tell "no user"
            // from "no PIN".
            var user = await _config.GetUserMail();
            if (user != null)
            {
                var users = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);

                // When several entries share a mail, only the first one is considered.
                var user1 = users?.FirstOrDefault(p => p.User == user);
                // A missing list or a missing entry counts as not used.
                var pinIsUsed = user1 != null && user1.PinIsUsed;
                return pinIsUsed ? IsPinUsedCodes.True : IsPinUsedCodes.False;
            }
            return IsPinUsedCodes.UnForeseenError;
        }

        /// <summary>
        /// Toggle the PIN usage state
        /// </summary>
        public async Task<ChangePinUsageStateCodes> ChangePinUsageState(bool pinShouldUsed)
        {
            // With UnForeseenError, none of the branches below match, and the method ends at the
            // last return.
            var isPinUsed = await IsPinUsed();

            if (pinShouldUsed && isPinUsed == IsPinUsedCodes.False)
            {
                // Enabling shows no permission message. SetupPinCode then either creates or
                // replaces the PIN.
                var setupPinCodes = await SetupPinCode(false, null);
                return ConvertSetupPinCodes_ChangePinUsageStateCodes(setupPinCodes);
            }

            if (!pinShouldUsed && isPinUsed == IsPinUsedCodes.True)
            {
                // Disabling first requires the current PIN. A failed or closed dialog gives
                // Cancled, and nothing is deleted.
                var authenticationResult = await OpenPinAuthenticationVm();
                if (authenticationResult)
                {
                    var deletePinResult = await DeletePin();
                    var result = ConvertDeletePinCodes_ChangePinUsageStateCodes(deletePinResult);
                    // The fingerprint check runs whether or not the delete succeeded, and its
                    // outcome does not change the returned code.
                    var fingerprintcheck = await _fingerprintService.IsFingerPrintUsed();
                    if (fingerprintcheck == FingerPrintControlCodes.FingerPrintUsedAndNotDetected)
                    {
                       await  _fingerprintService.ChangeFingerprintUsageState(false, false);
                    }
                    return result;
                }
                return ChangePinUsageStateCodes.Cancled;
            }

            // A request for the state that is already set succeeds without any dialog. For
            // example, pinShouldUsed true with IsPinUsed True returns Success. The
            // non-short-circuit & gives the same result as && here.
            if ((isPinUsed == IsPinUsedCodes.True & pinShouldUsed) || (isPinUsed == IsPinUsedCodes.False & !pinShouldUsed))
            {
                return ChangePinUsageStateCodes.Success;
            }

            // Reached only when IsPinUsed returned UnForeseenError.
            return ChangePinUsageStateCodes.UnForeseenError;
        }

        /// <summary>
        /// Setup a new PIN
        /// </summary>
        public async Task<SetupPinCodes> SetupPinCode( bool showPermissionMessage, IUITestAutomationId messageId)
        {
            SetupPinCodes result;
            var user = await _config.GetUserMail();
            // Stays null unless a setup dialog succeeds. HandlePinSetupVmResult writes it through
            // ref.
            string newPin = default;
            if (user != null)
            {

                var users = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);
                var user1 = users?.FirstOrDefault(p => p.User == user);

                // With no stored PIN, or a PIN that is switched off, a new PIN is set up directly.
                // Otherwise the existing PIN must be entered before it can be replaced.
                if (user1?.Pin == null || !user1.PinIsUsed)
                {
                    if (showPermissionMessage)
                    {
                        var pagePath = "";
                        // Without user tracking, an empty page path is passed.
                        if (_featureFlags.HasUserTracker && _userTracker != null && _pageAssociation != null)
                        {
                             pagePath = _pageAssociation.GetSpecialPagePath( SpecialPageTrackType.ModalPage);
                        }

                        var selected = await _presenter.ShowMessageAsync(_userTracker, pagePath,_config.SetupPinCodeAdditionalMessageText, _config.SetupPinCodeAdditionalMessageHeader,
                            messageId, _config.AlertExecuteActionText, _config.AlertCancelActionText);
                        // Only a message result of 0 opens the setup dialog. Any other value gives
                        // Cancled.
                        result = selected == 0 ? HandlePinSetupVmResult(await OpenPinSetupVm(true), ref newPin) : SetupPinCodes.Cancled;
                    }
                    else
                    {
                        result = HandlePinSetupVmResult(await OpenPinSetupVm(true), ref newPin);
                    }

                }
                else
                {
                    var authenticationWithPinResult = await AuthenticateWithPinAsync();

                    // After a failed check the converter only maps the code. Its Success case,
                    // which opens a dialog, is never reached from here.
                    result = authenticationWithPinResult == AuthenticateWithPinCodes.Success
                        ? HandlePinSetupVmResult(await OpenPinSetupVm(true), ref newPin)
                        : ConvertAuthenticateWithPinCodes_SetupPinCodes(authenticationWithPinResult, ref newPin);
                }
            }
            else
            {
                result = SetupPinCodes.UnForeseenError;
            }

            // Only a successful dialog with a PIN is saved. Saving forces creation of a missing
            // entry and marks the PIN as used.
            if (result == SetupPinCodes.Success && newPin != null)
            {
                var changePinResult = await ChangePinInternal(newPin, true, true);
                // A failed save gives AuthenticationFailed, and a null mail at save time gives
                // UnForeseenError.
                result = ConvertChangePinInternalCodes_SetupPinCodes(changePinResult);
            }

            return result;
        }

        /// <summary>
        /// Stores the PIN and its usage state for the current user
        /// </summary>
        public async Task<ChangePinInternalCodes> ChangePinInternal(string newPin, bool forceSaving, bool pinUsageState)
        {
            ChangePinInternalCodes result;
            var user = await _config.GetUserMail();
            if (user != null)
            {
                // Asynchronous read, unlike the synchronous GetValues used by the lookups.
                var pinList = await _database.GetValuesAsync<AuthenticationDbEntry>(_config.DataBaseKey);
                var user1 = pinList?.FirstOrDefault(p => p.User == user);

                // Saves the whole list back under the same key. A false return from the store
                // gives CouldNotUpdateUser.
                async Task<ChangePinInternalCodes> SavePinList(IEnumerable<AuthenticationDbEntry> pinList)
                {
                    var isDataBaseSaved = await _database.SetValuesAsync(_config.DataBaseKey, pinList);
                    return isDataBaseSaved ? ChangePinInternalCodes.Success : ChangePinInternalCodes.CouldNotUpdateUser;
                }

                if (user1 == null)
                {
                    // Without forceSaving, a missing entry gives EntryWasNull and nothing is
                    // written.
                    if (forceSaving)
                    {
                        user1 = new AuthenticationDbEntry
                        {
                            PinIsUsed = pinUsageState,
                            Pin = newPin,
                            User = user
                        };

                        // An empty store yields a fresh List, so the IList cast below can add the
                        // new entry.
                        if(pinList == null)
                        {
                            pinList = new List<AuthenticationDbEntry>();
                        }

                        ((IList<AuthenticationDbEntry>) pinList).Add(user1);

                        result = await SavePinList(pinList);
                    }
                    else
                    {
                        result = ChangePinInternalCodes.EntryWasNull;
                    }
                }
                else
                {
                    // The found entry is changed in place and then saved with the rest of the
                    // list. A null newPin is stored as is.
                    user1.PinIsUsed = pinUsageState;
                    user1.Pin = newPin;
                    result = await SavePinList(pinList);
                }
            }
            else
            {
                // No store access happens without a mail.
                result = ChangePinInternalCodes.UserMailWasNull;
            }
            return result;
        }

        /// <summary>
        /// Reset the PIN
        /// </summary>
        public async Task<bool> ResetPin()
        {
            // A reset needs the config callback to be set and to return true. Unlike disabling
            // through ChangePinUsageState, no PIN entry is asked for.
            if (_config.AuthenticateForPinReset != null && await _config.AuthenticateForPinReset())
            {
                var deletePinCode =  await DeletePin();
                // Fingerprint use is turned off only after a successful delete. A failed delete
                // returns false.
                if (deletePinCode == DeletePinCodes.Success)
                {
                    var fingerprintcheck = await _fingerprintService.IsFingerPrintUsed();
                    if (fingerprintcheck == FingerPrintControlCodes.FingerPrintUsedAndNotDetected)
                    {
                        await  _fingerprintService.ChangeFingerprintUsageState(false, false);  
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the current used PIN
        /// </summary>
        public async Task<(string, GetCurrentPinCodes)> GetCurretPin()
        {
            var user = await _config.GetUserMail();
            if (user != null)
            {
                // Reads synchronously, like IsPinUsed.
                var users = _database.GetValues<AuthenticationDbEntry>(_config.DataBaseKey);
                var user1 = users?.FirstOrDefault(p => p.User == user);
                if (user1 == null)
                {
                    return (null, GetCurrentPinCodes.UnFoundUser);
                }

                var pin = user1.Pin;
                // An entry whose PIN was cleared by DeletePin also reports UnFoundUser. For
                // example, Pin null with PinIsUsed false returns (null, UnFoundUser).
                return (pin, pin == null ? GetCurrentPinCodes.UnFoundUser : GetCurrentPinCodes.Success);
            }

            return (null, GetCurrentPinCodes.UnForeseenError);
        }

        /// <summary>
        /// Authenticates with the PIN
        /// </summary>
        public async Task<AuthenticateWithPinCodes> AuthenticateWithPinAsync()
        {
            AuthenticateWithPinCodes result;
            var isPinUsed = await IsPinUsed();
            if (isPinUsed == IsPinUsedCodes.True)
            {
                // Reads the store a second time. OpenPinAuthenticationVm reads it again before
                // showing the dialog.
                var (pin, getPinResult) = await GetCurretPin();
                switch (getPinResult)
                {
                    case GetCurrentPinCodes.Success:
                        if (pin != null)
                        {
                            var authenticationResult = await OpenPinAuthenticationVm();

                            // A false dialog result always maps to Canceled. This method never
                            // returns AuthenticationFailed.
                            result = authenticationResult ? AuthenticateWithPinCodes.Success : AuthenticateWithPinCodes.Canceled;
                        }
                        else
                        {
                            result = AuthenticateWithPinCodes.PinIsNull;
                        }

                        break;
                    // The flag is set but there is no PIN, or the entry vanished between the two
                    // reads.
                    case GetCurrentPinCodes.UnFoundUser:
                        result = AuthenticateWithPinCodes.PinIsNull;
                        break;
                    case GetCurrentPinCodes.UnForeseenError:
                        result = AuthenticateWithPinCodes.UnForeseenError;
                        break;
                    default:
                        // Thrown for any GetCurrentPinCodes value not handled above.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (isPinUsed == IsPinUsedCodes.False)
            {
                result = AuthenticateWithPinCodes.PinIsNotUsed;
            }
            else
            {
                result = AuthenticateWithPinCodes.UnForeseenError;
            }

            return result;
        }

        /// <summary>
        /// Clears the PIN and the flag but keeps the entry. A user without an entry counts as
        /// already deleted, and nothing is written.
        /// </summary>
        private async Task<DeletePinCodes> DeletePin()
        {
            DeletePinCodes result;
            var user = await _config.GetUserMail();
            if (user != null)
            {
                var pinList = await _database.GetValuesAsync<AuthenticationDbEntry>(_config.DataBaseKey);
                var userObj = pinList?.FirstOrDefault(p => p.User == user);
                if (userObj == null)
                {
                    result = DeletePinCodes.Success;
                }
                else
                {
                    userObj.PinIsUsed = false;
                    userObj.Pin = null;
                    var isDataBaseSaved = await _database.SetValuesAsync(_config.DataBaseKey, pinList);
                    result = isDataBaseSaved ? DeletePinCodes.Success : DeletePinCodes.CouldNotSetEntry;
                }
            }
            else
            {
                result = DeletePinCodes.UnforeseenError;
            }

            return result;
        }

        /// <summary>
        /// Every caller passes true, so the header is always INSERT_NEW_PIN.
        /// </summary>
        private async Task<(bool Result, string NewPin)> OpenPinSetupVm(bool changePin = false)
        {
            var pinSetupVm = await CreatePinSetupViewModel(_config.PinLength, changePin);

            await _presenter.PresentDialogAsync(pinSetupVm);

            // NewPin is used only when PinSetupResult is true, as HandlePinSetupVmResult shows.
            return (pinSetupVm.PinSetupResult, pinSetupVm.NewPin);
        }

        private async Task<bool> OpenPinAuthenticationVm()
        {
            // The stored PIN is handed to the dialog view model. The outcome is whatever
            // AuthenticationResult holds after presentation.
            var (pin, pinResult) = await GetCurretPin();
            if (pinResult == GetCurrentPinCodes.Success && pin != null)
            {
                var pinAuthenticationVm = await CreatePinAuthenticationViewModel(_config.PinLength, pin);

                await _presenter.PresentDialogAsync(pinAuthenticationVm);

                return pinAuthenticationVm.AuthenticationResult;
            }

            // With no PIN stored, no dialog is shown, and callers treat the false as a cancel.
            return false;
        }

        private Task<IPinAuthenticationViewModel> CreatePinAuthenticationViewModel(int pinLength, string currentPin)
        {
            // Synchronous work wrapped in a completed task. The view model is set up before it is
            // presented.
            var viewModel = _coreApp.GetService<IPinAuthenticationViewModel>();
            viewModel.CurrentPin = currentPin;
            viewModel.PinLength = pinLength;
            
            return Task.FromResult(viewModel);
        }

        private Task<IPinSetupViewModel> CreatePinSetupViewModel(int pinLength, bool changePin)
        {
            var viewModel = _coreApp.GetService<IPinSetupViewModel>();
            viewModel.PinLength = pinLength;
            viewModel.Header = changePin ? Text.INSERT_NEW_PIN : Text.PIN;
            
            return Task.FromResult(viewModel);
        }

        private SetupPinCodes HandlePinSetupVmResult((bool Result, string NewPin) result, ref string pin)
        {
            // A cancelled dialog clears the pin, even if NewPin was filled. For example, (false,
            // "1234") gives a null pin and Cancled.
            pin = result.Result ? result.NewPin : null;
            return result.Result ? SetupPinCodes.Success : SetupPinCodes.Cancled;
        }

        #region Conversions
        //conversions
        public SetupPinCodes ConvertAuthenticateWithPinCodes_SetupPinCodes(AuthenticateWithPinCodes authenticateWithPinCodes, ref string pin)
        {
            switch (authenticateWithPinCodes)
            {
                case AuthenticateWithPinCodes.Success:
                    // Task.Run(...).Result blocks the calling thread until the setup dialog task
                    // completes.
                    var result = Task.Run(async () => await OpenPinSetupVm(true)).Result;
                    return HandlePinSetupVmResult(result, ref pin);
                case AuthenticateWithPinCodes.Canceled:
                    return SetupPinCodes.Cancled;
                case AuthenticateWithPinCodes.PinIsNull:
                    return SetupPinCodes.PinIsNull;
                // PinIsNotUsed is reported to setup callers as AlreadyUsed.
                case AuthenticateWithPinCodes.PinIsNotUsed:
                    return SetupPinCodes.AlreadyUsed;
                case AuthenticateWithPinCodes.UnForeseenError:
                    return SetupPinCodes.UnForeseenError;
                case AuthenticateWithPinCodes.AuthenticationFailed:
                    return SetupPinCodes.AuthenticationCancled;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public SetupPinCodes ConvertChangePinInternalCodes_SetupPinCodes(ChangePinInternalCodes changePinInternalCodes)
        {
            // A failed store write is reported as AuthenticationFailed, and a missing entry as
            // PinIsNull.
            switch (changePinInternalCodes)
            {
                case ChangePinInternalCodes.Success:
                    return SetupPinCodes.Success;
                case ChangePinInternalCodes.CouldNotUpdateUser:
                    return SetupPinCodes.AuthenticationFailed;
                case ChangePinInternalCodes.UserMailWasNull:
                    return SetupPinCodes.UnForeseenError;
                case ChangePinInternalCodes.EntryWasNull:
                    return SetupPinCodes.PinIsNull;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ChangePinUsageStateCodes ConvertSetupPinCodes_ChangePinUsageStateCodes(SetupPinCodes setupPinCodes)
        {
            switch (setupPinCodes)
            {
                case SetupPinCodes.Success:
                    return ChangePinUsageStateCodes.Success;
                case SetupPinCodes.Cancled:
                    return ChangePinUsageStateCodes.Cancled;
                case SetupPinCodes.PinIsNull:
                // These three setup codes cannot be told apart by callers of ChangePinUsageState.
                case SetupPinCodes.AlreadyUsed:
                case SetupPinCodes.AuthenticationCancled:
                    return ChangePinUsageStateCodes.UnForeseenError;
                case SetupPinCodes.AuthenticationFailed:
                    return ChangePinUsageStateCodes.AuthenticationFailed;
                // SetupPinCode returns UnForeseenError for a null mail, so it is reported here as
                // UserMailWasNull.
                case SetupPinCodes.UnForeseenError:
                    return ChangePinUsageStateCodes.UserMailWasNull;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public ChangePinUsageStateCodes ConvertDeletePinCodes_ChangePinUsageStateCodes(DeletePinCodes deletePinCodes)
        {
            // Mirrors the setup mapping: a failed write gives AuthenticationFailed, and a missing
            // mail gives UserMailWasNull.
            switch (deletePinCodes)
            {
                case DeletePinCodes.Success:
                    return ChangePinUsageStateCodes.Success;
                case DeletePinCodes.CouldNotSetEntry:
                    return ChangePinUsageStateCodes.AuthenticationFailed;
                case DeletePinCodes.UnforeseenError:
                    return ChangePinUsageStateCodes.UserMailWasNull;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
