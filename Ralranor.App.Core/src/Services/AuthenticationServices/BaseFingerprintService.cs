using System.Linq;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    /// <summary>
    /// Persists one fingerprint flag per user mail under a single database key; platform subclasses
    /// supply the prompt and the hardware check.
    /// </summary>
    public abstract class BaseFingerprintService : IFingerprintService
    {
        private readonly IPresenter _presenter;
        private readonly IKeyValueDatabase _database;
        private readonly IUserTrackerPageAssociation _pageAssociation;
        private readonly IUserTracker _userTracker;
        private readonly IFeatureFlags _featureFlags;
        protected readonly FingerPrintServiceConfig _config;

        protected abstract Task<FingerPrintControlCodes> OnAuthenticate(string reasonText, string buttonTitle);
        protected abstract Task<bool> OnCheckFingerPrintCompatibility();

        /// <summary>
        /// Base class for a fingerprint service
        /// </summary>
        /// <param name="presenter">The presenter</param>
        /// <param name="database">A database service</param>
        /// <param name="featureFlags">The feature flag service</param>
        /// <param name="config">The service configuration</param>
        /// <param name="userTracker">Usertracker</param>
        /// <param name="userTrackerPageAssociation">associated class to get the path to our generic alert page</param>
        protected BaseFingerprintService(IPresenter presenter,
                                         IKeyValueDatabase database,
                                         IFeatureFlags featureFlags,
                                         FingerPrintServiceConfig config,
                                         IUserTracker userTracker = null,
                                         IUserTrackerPageAssociation userTrackerPageAssociation = null)
        {
            _presenter = presenter;
            _database = database;
            _userTracker = userTracker;
            _pageAssociation = userTrackerPageAssociation;
            _featureFlags = featureFlags;
            _config = config;
        }

        public async Task<FingerPrintControlCodes> IsFingerPrintUsed()
        {
            // Guards both a missing config and a missing mail callback, so Error here means the
            // host is misconfigured rather than the user.
            if (_config?.GetUserMail == null)
            {
                // No mail method found (host/config error)
                return FingerPrintControlCodes.Error;
            }

            var user = await _config.GetUserMail();
            if (user == null)
            {
                // No mail was entered (user error)
                return FingerPrintControlCodes.Failed;
            }

            var userData = _database.GetValues<AuthenticationDbEntry>(_config.AuthenticationSettingsDbkey);
            // Matching is by exact, case-sensitive string equality on the mail; a null or empty
            // stored list counts as no entry.
            var selectedData = userData?.FirstOrDefault(p => p.User == user);
            // A user with no stored entry reads as Deactivated, never as an error.
            var isFingerPrintUsed = selectedData != null && selectedData.FingerprintIsUsed;

            return isFingerPrintUsed ? FingerPrintControlCodes.Activated : FingerPrintControlCodes.Deactivated;
        }

        /// <summary>
        /// Use this method to check the state of the fingerprint usage and
        /// guide the user through activating the pin if it's not already active.
        /// If it's already active the return option will be
        /// </summary>
        /// <param name="showPermissionMessage">If true, we show the user a permission that we guide him to the device settings</param>
        /// <param name="messageId">The test automation id of the messageId</param>
        /// <returns>An task to the pin setup result. This will be succeed, if the Fingerprint is already active too.</returns>
        public async Task<FingerPrintControlCodes> SetupFingerprintAsync(bool showPermissionMessage, IUITestAutomationId messageId)
        {
            // Unlike IsFingerPrintUsed, GetUserMail itself is not checked for null, so a config
            // without a mail callback throws here.
            if (_config == null)
            {
                return FingerPrintControlCodes.Error;
            }

            // Compatibility is checked before the user lookup, so an unsupported device reports
            // DeviceNotSupported even when no mail is entered.
            var isCompatible = await CheckFingerprintCompatibility();

            if (!isCompatible)
            {
                return FingerPrintControlCodes.DeviceNotSupported;
            }

            var user = await _config.GetUserMail();

            if (user == null)
            {
                // No mail was entered (user error)
                return FingerPrintControlCodes.Failed;
            }

            var userData = _database.GetValues<AuthenticationDbEntry>(_config.AuthenticationSettingsDbkey);
            var selectedData = userData?.FirstOrDefault(p => p.User == user);

            // Already enabled counts as success, so callers can run setup repeatedly without
            // prompting again.
            if (selectedData != null && selectedData.FingerprintIsUsed)
            {
                return FingerPrintControlCodes.Succeed;
            }

            // Without the permission message the fingerprint prompt is shown straight away.
            if (!showPermissionMessage)
            {
                return await ChangeFingerprintUsageState(true, true);
            }

            // Keep track of the alert dialog
            string pagePath = "";
            // The page path stays empty unless tracking is enabled and both tracker services were
            // injected.
            if (_featureFlags.HasUserTracker && _userTracker != null && _pageAssociation != null)
            {
                pagePath = _pageAssociation.GetSpecialPagePath(SpecialPageTrackType.FingerPrintAlert);
            }

            var messageText = _config.FingerprintAlertMessage;
            var result = await _presenter.ShowMessageAsync(_userTracker, pagePath, messageText, _config.FingerprintAlertHeader, messageId, _config.FingerprintAlertYesButton, _config.FingerprintAlertNoButton);

            switch (result)
            {
                // Index 0 is the first button, which is FingerprintAlertYesButton; any other
                // index, including a dismissal, counts as a cancel.
                case 0:
                    {
                        return await ChangeFingerprintUsageState(true, true);
                    }
                default:
                    return FingerPrintControlCodes.CanceledByUser;
            }
        }

        /// <summary>
        /// Changes the usage state of the fingerprint with authentication
        /// </summary>
        /// <param name="fingerprintShouldUsed">true, if the fingerprint should be used. false, if not.</param>
        /// <param name="withAuthentication">A value which allows to activate or deactivate storing of new settings data depending on the authentication result.</param>
        /// <returns>A task to the operation result</returns>
        public async Task<FingerPrintControlCodes> ChangeFingerprintUsageState(bool fingerprintShouldUsed, bool withAuthentication = true)
        {
            var fingerprintResult = await IsFingerPrintUsed();

            // Only a real state change triggers tracking, authentication and a save; Error or
            // Failed from IsFingerPrintUsed falls through both branches.
            if (fingerprintShouldUsed && fingerprintResult == FingerPrintControlCodes.Deactivated || !fingerprintShouldUsed && fingerprintResult == FingerPrintControlCodes.Activated)
            {
                if (_featureFlags.HasUserTracker && _userTracker != null && _pageAssociation != null)
                {
                    await _userTracker.TrackPages(_pageAssociation.GetSpecialPagePath(SpecialPageTrackType.FingerPrintSetup));
                }


                if (withAuthentication)
                {
                    var authenticationResult = await AuthenticateWithFingerprintAsync(true);
                    // Deactivated is accepted too because AuthenticateWithFingerprintAsync never
                    // prompts and returns Deactivated when fingerprint is off and not forced; here
                    // it is always forced.
                    if (authenticationResult == FingerPrintControlCodes.Succeed || authenticationResult == FingerPrintControlCodes.Deactivated)
                    {
                        return await SaveNewFingerprintUsageState(fingerprintShouldUsed);
                    }
                    // Any other prompt result is passed on unchanged and nothing is saved.
                    return authenticationResult;
                }

                // Apply settings without authentication
                return await SaveNewFingerprintUsageState(fingerprintShouldUsed);
            }

            // Requested state already matches, so nothing is written.
            if (fingerprintResult == FingerPrintControlCodes.Activated && fingerprintShouldUsed || fingerprintResult == FingerPrintControlCodes.Deactivated && !fingerprintShouldUsed)
            {
                return FingerPrintControlCodes.Succeed;
            }

            // Reached when the current state could not be read (Error or Failed).
            return FingerPrintControlCodes.Error;
        }

        /// <summary>
        /// Checks, if the device is compatible with our fingerprint process
        /// </summary>
        /// <returns>A task to return a value if the device is compatible</returns>
        public Task<bool> CheckFingerprintCompatibility()
        {
            return OnCheckFingerPrintCompatibility();
        }

        /// <summary>
        /// Authenticates a user within the fingerprint process
        /// </summary>
        /// <param name="forceAuthentication">set it true if you want to ask forced for a authentication</param>
        /// <returns>The control code if logged in successfully</returns>
        public async Task<FingerPrintControlCodes> AuthenticateWithFingerprintAsync(bool forceAuthentication = false)
        {
            var compatibility = await CheckFingerprintCompatibility();
            if (!compatibility)
            {
                return FingerPrintControlCodes.DeviceNotSupported;
            }

            var usageState = await IsFingerPrintUsed();
            // Forcing lets enabling be confirmed by a fingerprint while the stored flag is still
            // off.
            var needsAuthentication = (usageState == FingerPrintControlCodes.Activated || forceAuthentication);

            if (needsAuthentication)
            {
                var reasonText = _config.FingerprintReasonText;
                var buttonTitle = _config.FingerprintAuthenticationButtonTitle;
                return await OnAuthenticate(reasonText, buttonTitle);
            }

            if (usageState == FingerPrintControlCodes.Deactivated)
            {
                return FingerPrintControlCodes.Deactivated;
            }

            // Fallback if we have a wron state here
            return FingerPrintControlCodes.Error;
        }

        /// <summary>
        /// Saves a new fingerprint setting
        /// </summary>
        /// <param name="newState">true, if the fingerprint should be used. false, if not.</param>
        /// <returns>A task to the store operation result</returns>
        private async Task<FingerPrintControlCodes> SaveNewFingerprintUsageState(bool newState)
        {
            if (_config == null)
            {
                return FingerPrintControlCodes.Error;
            }

            var user = await _config.GetUserMail();

            if (user == null)
            {
                // No mail was entered (user error)
                return FingerPrintControlCodes.Failed;
            }

            // Reads asynchronously here, while the checks above read synchronously; both use the
            // same key.
            var userData = await _database.GetValuesAsync<AuthenticationDbEntry>(_config.AuthenticationSettingsDbkey);

            var authenticationDbEntries = userData;
            var selectedData = authenticationDbEntries?.FirstOrDefault(p => p.User == user);

            // A first-time user gets a new entry appended; existing users are modified in place
            // and the whole list is written back.
            if (selectedData == null)
            {
                selectedData = new AuthenticationDbEntry
                {
                    FingerprintIsUsed = newState,
                    User = user
                };

                if (authenticationDbEntries == null)
                {
                    authenticationDbEntries = new List<AuthenticationDbEntry>();
                }

                authenticationDbEntries.Add(selectedData);
                return await UpdateAuthenticationDbEntryValues(authenticationDbEntries);
            }
            else
            {
                selectedData.FingerprintIsUsed = newState;
                return await UpdateAuthenticationDbEntryValues(authenticationDbEntries);
            }
        }

        /// <summary>
        /// Writes the authentication db entries to the database
        /// </summary>
        /// <param name="authenticationDbEntries">The db values</param>
        /// <returns>Returns a code if the process has succeed or not</returns>
        private async Task<FingerPrintControlCodes> UpdateAuthenticationDbEntryValues(IEnumerable<AuthenticationDbEntry> authenticationDbEntries)
        {
            var result = await _database.SetValuesAsync<AuthenticationDbEntry>(_config.AuthenticationSettingsDbkey, authenticationDbEntries);

            // A false result from the store is mapped to SaveSettingsFailed so callers can tell it
            // apart from a failed prompt.
            return result ? FingerPrintControlCodes.Succeed : FingerPrintControlCodes.SaveSettingsFailed;
        }
    }
}
