/*
 * Sends page views to the user tracker and sends a session record describing the device and user.
 * TrackPresentation checks the tracker and the feature flag, then tracks the session first if none
 * has been sent yet and the app is active. It then reports the current presentation path without
 * waiting for it. The session record gathers platform, app version, login state, an address, GPS,
 * fingerprint and notification state, a hashed email id and language from services resolved
 * through the core app. The session flag is set only after a session call completes, so a skipped
 * or failed attempt is tried again on the next presentation.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Common.UserTracker
{
    public class PresentationTracker : IPresentationTracker
    {
        /// <summary>
        /// Stays false until TrackSession has sent a session, and it is never reset afterwards.
        /// </summary>
        private bool _sessionTracked;
        private readonly ICoreApp _coreApp;
        private readonly IFeatureFlags _featureFlags;
        private readonly IUserTracker _userTracker;
        private readonly IUserTrackerPageAssociation _pageAssociation;

        public PresentationTracker(ICoreApp coreApp, IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null)
        {
            _coreApp = coreApp;
            _featureFlags = featureFlags;
            _userTracker = userTracker;
            _pageAssociation = pageAssociation;
        }

        public async Task TrackPresentation()
        {
            if (_userTracker != null && _featureFlags.HasUserTracker)
            {
                var lifecycleService = _coreApp.GetService<IAppLifecycleService>();
                // A session is sent only while the app is Active, so presentations in other states
                // do not trigger one.
                if (!_sessionTracked && lifecycleService.CurrentAppState == AppState.Active)
                {
                    await TrackSession();
                }

                var presenter = _coreApp.GetService<IPresenter>();
                // With an empty presentation stack, no page is reported.
                if (presenter.CurrentPresentationStack.Any())
                {
                    var presentationPath = _pageAssociation == null ?
                        presenter.PresentationPath :
                        await _pageAssociation.ConvertPagePath(presenter.CurrentPresentationStack);
                    // An empty path is skipped.
                    if (presentationPath != "")
                    {
                        // The page-tracking task is not awaited, so the presentation does not wait
                        // for it, and DoNotWait receives the app log.
                        _userTracker?.TrackPages(presentationPath).DoNotWait(_coreApp.AppLog);
                    }
                }
            }
        }

        private async Task TrackSession()
        {
            if (_userTracker != null && _featureFlags.HasUserTracker)
            {
                var platformService = _coreApp.GetService<IPlatformService>();
                var systemInfoHelper = _coreApp.GetService<ISystemInfoHelper>();
                var ticketingService = _coreApp.GetService<Ralranor.App.Module.TicketingApp.ITicketingServiceApp>();
                var userTrackerHelper = _coreApp.GetService<IUserTrackerHelper>();
                var locationProvider = _coreApp.GetService<ILocationProvider>();
                var settingsHelper = _coreApp.GetService<ISettingsHelper>();
                var fingerprintService = _coreApp.GetService<IFingerprintService>();
                var permissionHelper = _coreApp.GetService<IPermissionHelper>();

                // If any of the eight services is missing, nothing is sent and _sessionTracked
                // stays false, so the next presentation tries again.
                if (platformService != null && systemInfoHelper != null && ticketingService != null && userTrackerHelper != null && locationProvider != null && settingsHelper != null && fingerprintService != null && permissionHelper != null)
                {

                    // Prefers the Home address and falls back to the first address of type
                    // Address. With neither, City and ZipCode are null.
                    var userAddress =
                        ticketingService.Session?.User?.Addresses
                            ?.FirstOrDefault(a => a.AddressType == AddressType.Home) ??
                        ticketingService.Session?.User?.Addresses
                            ?.FirstOrDefault(a => a.AddressType == AddressType.Address);

                    var locatingActive = await locationProvider.GetGpsStatus();
                    var fingerPrintValid = await fingerprintService.CheckFingerprintCompatibility();
                    // Fingerprint use is queried only on compatible devices, because &&
                    // short-circuits otherwise.
                    var fingerPrintValue =
                        fingerPrintValid && await fingerprintService.IsFingerPrintUsed() == FingerPrintControlCodes.Used;
                    // The session is built only after this permission call returns, and only its
                    // PermissionGranted value is used.
                    var pushResult = await permissionHelper.GrantPermission(Permission.Notifications);
                    var trackingSession = new TrackingSession
                    {
                        Platform = platformService.GetPlatform(),
                        AppVersion = systemInfoHelper.GetAppVersion(),
                        LoggedIn = ticketingService.Session?.Credentials?.Email != null,
                        City = userAddress?.City,
                        ZipCode = userAddress?.Zip,
                        LocatingActive = locatingActive,
                        TouchIdActive = fingerPrintValue,
                        NotificationsActive = pushResult.PermissionGranted,
                        OrientationPortrait = true,
                        UserId = userTrackerHelper.GenerateHashFromEmail(ticketingService.Session?.Credentials?.Email),
                        Language = systemInfoHelper.GetLanguage().ToString()
                    };
                    // The flag is set after the tracker call returns, so an exception from that
                    // call leaves it false.
                    await _userTracker.TrackSession(trackingSession);
                    _sessionTracked = true;
                }
            }
        }
    }
}
