/*
 * Runs the app's login flows over a PIN service and a fingerprint service.
 * SetupFirstTimeAccessAsync sets up a PIN unless one is already in use. After the PIN is saved, it
 * offers fingerprint setup if the device supports it, and turns each service code into an
 * AccessControlResult pair, optionally with a message from AccessControlConfig. AuthenticateAsync
 * may first record the visit with the user tracker, then tries the fingerprint and falls back to
 * the PIN only for codes meaning the fingerprint route can't be used on the device. Both methods
 * throw ArgumentOutOfRangeException for any code value their switches don't list.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public class AccessControl: IAccessControl
    {
        /// <summary>
        /// Error texts copied into results; the object is taken from the provider once, in the
        /// constructor.
        /// </summary>
        private readonly AccessControlConfig _config;

        private readonly IFingerprintService _fingerPrintService;
        private readonly IPinService          _pinService;

        /// <summary>
        /// Optional; page tracking happens only when this and _pageAssociation are both non-null
        /// and the feature flag is on.
        /// </summary>
        private readonly IUserTracker _userTracker;
        private readonly IUserTrackerPageAssociation _pageAssociation;
        private readonly IFeatureFlags _featureFlags;
        
        /// <summary>
        /// userTracker and pageAssociation may be left null, in which case AuthenticateAsync skips
        /// tracking.
        /// </summary>
        public AccessControl(IFeatureFlags featureFlags,
                             IFingerprintService fingerprintService, 
                             IPinService pinService,
                             IAccessControlConfigProvider accessControlConfigProvider,
                             IUserTracker userTracker = null,
                             IUserTrackerPageAssociation pageAssociation = null)
        {
            _featureFlags = featureFlags;
            _userTracker = userTracker;
            _pageAssociation = pageAssociation;
            _fingerPrintService = fingerprintService;
            _pinService         = pinService;
            
            _config             = accessControlConfigProvider.AccessControlConfig;
        }

        /// <summary>
        /// Returns (Success, Success) straight away when a PIN is already in use, without touching
        /// the fingerprint. Otherwise the PIN is set up first, and the fingerprint step is reached
        /// only after the PIN was saved, so a failed or cancelled PIN leaves the second code
        /// NotSet. Example: PIN saved on a device without fingerprint compatibility gives (Success,
        /// NotAvailable).
        /// </summary>
        public async Task<AccessControlResult> SetupFirstTimeAccessAsync(IUITestAutomationId pinMessageId,
                                                                         IUITestAutomationId fingerPrintMessageId)
        {
            var pinIsUsed = await _pinService.IsPinUsed();

            if (pinIsUsed != IsPinUsedCodes.AlreadyUsed)
            {
                var setupPinResult = await _pinService.SetupPinCode(true, pinMessageId);

                switch (setupPinResult)
                {
                    case SetupPinCodes.SuccessSaved:
                        // Fingerprint setup comes only after the PIN is stored, so a device with a
                        // fingerprint still gets a PIN that AuthenticateAsync can fall back to.
                        var fingerPrintIsAvailable = await _fingerPrintService.CheckFingerprintCompatibility();

                        if (fingerPrintIsAvailable)
                        {
                            var setupFingerprintResult =
                                await _fingerPrintService.SetupFingerprintAsync(true, fingerPrintMessageId);

                            switch (setupFingerprintResult)
                            {
                                case FingerPrintControlCodes.SuccessAccessGranted:
                                    return new AccessControlResult(AccessControlCode.Success,
                                                                   AccessControlCode.Success);
                                case FingerPrintControlCodes.Cancelled:
                                    // Cancelling fingerprint setup still reports the saved PIN as
                                    // a success in the first code.
                                    return new AccessControlResult(AccessControlCode.Success, AccessControlCode.Cancelled);
                                case FingerPrintControlCodes.SuccessFingerPrintUserServiceNotUsable:
                                    // Unlike the other fingerprint outcomes after a saved PIN,
                                    // this one sets the first code to Error and attaches the
                                    // not-logged-in message.
                                    return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet, _config.NotLoggedInError);
                                case FingerPrintControlCodes.SavingFailed:
                                    // Here the message goes in the fourth argument with the third
                                    // left null, while the other error results use the third.
                                    return new AccessControlResult(AccessControlCode.Success, AccessControlCode.Error, null, _config.FingerprintSavingError);
                                case FingerPrintControlCodes.UnknownError:
                                    return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet);
                                // All device-side reasons the fingerprint can't be used map to one
                                // generic error with the unknown-error message.
                                case FingerPrintControlCodes.SensorLockedOut:
                                case FingerPrintControlCodes.NoHardwareAvailable:
                                case FingerPrintControlCodes.NoFingerprintsEnrolled:
                                case FingerPrintControlCodes.NoAuthenticationAvailable:
                                case FingerPrintControlCodes.ErrorHwUnavailable:
                                case FingerPrintControlCodes.NotIsScreenLockRequiredForFingerprint:
                                    return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet, _config.UnknownError);
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        // Reached when the device reports no fingerprint compatibility; the saved
                        // PIN still counts as a success.
                        return new AccessControlResult(AccessControlCode.Success, AccessControlCode.NotAvailable);

                    case SetupPinCodes.Cancelled:
                        return new AccessControlResult(AccessControlCode.Cancelled, AccessControlCode.NotSet);
                    case SetupPinCodes.Error:
                    case SetupPinCodes.ErrorMissmatch:
                    // NotLoggedInSoNoSync gets the generic message here, while CannotSyncSoIgnore
                    // below gets the not-logged-in message.
                    case SetupPinCodes.NotLoggedInSoNoSync:
                        return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet, _config.UnknownError);
                    case SetupPinCodes.SavingFailed:
                        return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet, _config.PinSavingError);
                    case SetupPinCodes.CannotSyncSoIgnore:
                        return new AccessControlResult(AccessControlCode.Error, AccessControlCode.NotSet, _config.NotLoggedInError);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Reached only when the PIN service reports AlreadyUsed.
            return new AccessControlResult(AccessControlCode.Success, AccessControlCode.Success);
        }
        
        /// <summary>
        /// Returns true when access is granted; skipAuthentication returns before any tracking or
        /// prompt. Cancelled, SavingFailed, UnknownError and the user-service code end in false
        /// with no PIN prompt; only the hardware and enrolment codes further down fall back to the
        /// PIN.
        /// </summary>
        public async Task<bool> AuthenticateAsync(bool skipAuthentication)
        {
            if (skipAuthentication)
            {
                return true;
            }

            if (_featureFlags.HasUserTracker && _userTracker != null && _pageAssociation != null)
            {
                // Records the LowerAuthentication special page before the prompt appears.
                _userTracker?.TrackPages(_pageAssociation.GetSpecialPagePath(SpecialPageTrackType.LowerAuthentication));
            }
            
            var result = await _fingerPrintService.AuthenticateWithFingerprintAsync(false);

            switch (result)
            {
                case FingerPrintControlCodes.SuccessAccessGranted:
                    return true;

                case FingerPrintControlCodes.Cancelled:
                case FingerPrintControlCodes.SuccessFingerPrintUserServiceNotUsable:
                case FingerPrintControlCodes.SavingFailed:
                    return false;

                case FingerPrintControlCodes.UnknownError:
                    return false;
                
                case FingerPrintControlCodes.SensorLockedOut:
                case FingerPrintControlCodes.NoHardwareAvailable:
                case FingerPrintControlCodes.NoAuthenticationAvailable:
                case FingerPrintControlCodes.NoFingerprintsEnrolled:
                case FingerPrintControlCodes.ErrorHwUnavailable:
                case FingerPrintControlCodes.NotIsScreenLockRequiredForFingerprint:

                    // PIN fallback for devices where the fingerprint can't be used; e.g.
                    // NoFingerprintsEnrolled leads here, and a correct PIN returns true.
                    var authenticateWithPinResult = await _pinService.AuthenticateWithPinAsync();

                    switch (authenticateWithPinResult)
                    {
                        // The fallback success variants grant access just like a plain success.
                        case AuthenticateWithPinCodes.Success:
                        case AuthenticateWithPinCodes.SuccessSyncFallback:
                        case AuthenticateWithPinCodes.SuccessRequestedTimextenderFallback:
                            return true;

                        case AuthenticateWithPinCodes.Error:
                        case AuthenticateWithPinCodes.Cancelled:
                        case AuthenticateWithPinCodes.FailedWrongPin:
                            return false;
                        
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
    
    /// <summary>
    /// Message texts that AccessControl puts into its error results; each stays null unless set.
    /// </summary>
    public class AccessControlConfig
    {
        public string NotLoggedInError { get; set; }
        public string FingerprintSavingError { get; set; }
        public string PinSavingError { get; set; }
        public string UnknownError { get; set; }
    }

}
