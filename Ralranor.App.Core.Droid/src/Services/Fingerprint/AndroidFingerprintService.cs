/*
 * Answers fingerprint checks for the shared base service. Authentication presents the fingerprint
 * view model as a non-blocking dialog, waits for the outcome it reports through its task source,
 * then dismisses it and passes that outcome on. The compatibility check asks the fingerprint
 * manager whether the device has a sensor and at least one enrolled finger.
 */
using System.Threading.Tasks;
using AndroidX.Core.Hardware.Fingerprint;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Core.Droid.Services.Fingerprint
{
    /// <summary>
    /// Fingerprint authentication on Android: the fingerprint screen is shown while the sensor listens,
    /// and its outcome is the answer.
    /// </summary>
    public class AndroidFingerprintService : BaseFingerprintService
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IFingerprintServiceViewModel _fingerprintViewModel;

        public AndroidFingerprintService(ICoreApp coreApp,
                                         IPresenter presenter,
                                         IKeyValueDatabase database,
                                         IFeatureFlags featureFlags,
                                         FingerPrintServiceConfig config,
                                         IFingerprintServiceViewModel fingerprintViewModel,
                                         IUserTracker userTracker = null,
                                         IUserTrackerPageAssociation userTrackerPageAssociation = null)
            : base(presenter, database, featureFlags, config, userTracker, userTrackerPageAssociation)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _fingerprintViewModel = fingerprintViewModel;
        }

        /// <summary>
        /// The reason and button texts are not used here; the dialog shows the texts from the view
        /// model's FingerprintInfo.
        /// </summary>
        protected override async Task<FingerPrintControlCodes> OnAuthenticate(string reasonText, string buttonTitle)
        {
            await _presenter.PresentNonBlockingDialogAsync(_fingerprintViewModel);
            // The task source is read only after presenting has been awaited, because the view
            // model replaces it each time it is presented. The wait ends on success, on an error,
            // or when the dialog is dismissed.
            var result = await _fingerprintViewModel.FingerprintServiceTcs.Task;
            // Dismissing once the result is known leaves that result unchanged, because the view
            // model's dismiss step only tries to set a result.
            await _presenter.DismissDialogAsync(_fingerprintViewModel);
            return result;
        }

        /// <summary>
        /// Compatible when the device has a sensor and at least one enrolled finger.
        /// </summary>
        protected override Task<bool> OnCheckFingerPrintCompatibility()
        {
            // Uses the app's context when the current app is an Android app, and the application
            // context otherwise.
            var context = (_coreApp.Current as IAndroidApp)?.Context ?? Android.App.Application.Context;
            var fingerprintManager = FingerprintManagerCompat.From(context);
            return Task.FromResult(fingerprintManager.IsHardwareDetected && fingerprintManager.HasEnrolledFingerprints);
        }
    }
}
