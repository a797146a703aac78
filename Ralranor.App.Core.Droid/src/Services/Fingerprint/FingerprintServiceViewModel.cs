/*
 * Drives the fingerprint dialog. Each presentation starts a fresh task source, shows the hint, and
 * starts the sensor with a new cancellation signal and a callback that writes the outcome into
 * Message and the task source. Dismissing cancels the sensor and, if nothing has completed the
 * task yet, completes it as cancelled, so a waiting caller is never left blocked. Failed and help
 * callbacks only update the text and leave the sensor listening, while success and errors end the
 * wait.
 */
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Core.Hardware.Fingerprint;
using AndroidX.Core.OS;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Core.Droid.Services.Fingerprint
{
    /// <summary>
    /// The fingerprint screen: each time it is shown it listens to the sensor, shows how the touch went
    /// and reports the outcome through FingerprintServiceTcs.
    /// </summary>
    public class FingerprintServiceViewModel : ViewModel, IFingerprintServiceViewModel
    {
        // FingerprintManager's error codes
        private const int ErrorHwUnavailable = 1;
        private const int ErrorCanceled = 5;
        private const int ErrorLockout = 7;
        private const int ErrorLockoutPermanent = 9;
        private const int ErrorNoFingerprints = 11;

        /// <summary>
        /// A new signal is created with each presentation, so a dismiss cancels only the current
        /// listen.
        /// </summary>
        private CancellationSignal _cancellationSignal;

        public FingerprintServiceViewModel(ICoreApp coreApp, FingerprintInfo fingerprintInfo) : base(coreApp)
        {
            FingerprintInfo = fingerprintInfo;
            // Gives the property a value before the first presentation; each presentation then
            // replaces it.
            FingerprintServiceTcs = new TaskCompletionSource<FingerPrintControlCodes>();
        }

        public FingerprintInfo FingerprintInfo { get; set; }

        public TaskCompletionSource<FingerPrintControlCodes> FingerprintServiceTcs { get; private set; }

        /// <summary>
        /// The text shown: the hint first, then how the last touch went.
        /// </summary>
        public string Message
        {
            get => Get<string>();
            set => Set(value);
        }

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();

            // A completed TaskCompletionSource cannot be reset, so each presentation needs a new
            // one. Callers must therefore read the property after presenting.
            FingerprintServiceTcs = new TaskCompletionSource<FingerPrintControlCodes>();
            Message = FingerprintInfo?.HowToText;
            _cancellationSignal = new CancellationSignal();

            var context = (CoreApp.Current as IAndroidApp)?.Context ?? Android.App.Application.Context;
            // No crypto object, no flags and no handler are passed; only the cancellation signal
            // and the callback are used.
            FingerprintManagerCompat.From(context).Authenticate(null, 0, _cancellationSignal, new AuthenticationCallback(this), null);
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            _cancellationSignal?.Cancel();
            // TrySetResult does nothing when success or an error has already set the result, so
            // the first outcome wins.
            FingerprintServiceTcs.TrySetResult(FingerPrintControlCodes.Cancelled);
            return base.OnNotifyDismissAsync();
        }

        private class AuthenticationCallback : FingerprintManagerCompat.AuthenticationCallback
        {
            private readonly FingerprintServiceViewModel _viewModel;

            public AuthenticationCallback(FingerprintServiceViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            public override void OnAuthenticationSucceeded(FingerprintManagerCompat.AuthenticationResult result)
            {
                _viewModel.Message = _viewModel.FingerprintInfo?.AuthenticationSuccessfull;
                // TrySetResult keeps any earlier result, but the success message is shown either
                // way.
                _viewModel.FingerprintServiceTcs.TrySetResult(FingerPrintControlCodes.Succeed);
            }

            /// <summary>
            /// A finger the sensor did not know; the user may try again.
            /// </summary>
            public override void OnAuthenticationFailed()
            {
                _viewModel.Message = _viewModel.FingerprintInfo?.AuthenticationFailed;
            }

            public override void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
            {
                _viewModel.Message = _viewModel.FingerprintInfo?.RetryText;
            }

            public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
            {
                _viewModel.Message = _viewModel.FingerprintInfo?.AuthenticationError;
                // A cancel error maps to Cancelled, both lockout codes map to SensorLockedOut, and
                // any code not listed gives UnknownError. After a dismiss, a cancel error changes
                // only Message, since the result was already set.
                _viewModel.FingerprintServiceTcs.TrySetResult(errMsgId switch
                {
                    ErrorCanceled => FingerPrintControlCodes.Cancelled,
                    ErrorHwUnavailable => FingerPrintControlCodes.ErrorHwUnavailable,
                    ErrorLockout or ErrorLockoutPermanent => FingerPrintControlCodes.SensorLockedOut,
                    ErrorNoFingerprints => FingerPrintControlCodes.NoFingerprintsEnrolled,
                    _ => FingerPrintControlCodes.UnknownError,
                });
            }
        }
    }
}
