// Stand-in for AndroidX Core's AndroidX.Core.Hardware.Fingerprint.FingerprintManagerCompat (Android host; see README "Stand-ins").
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Core.Hardware.Fingerprint {
	/// <summary>The device's fingerprint sensor: the host has none, so listening to it ends in "hardware unavailable".</summary>
	[Register ("androidx/core/hardware/fingerprint/FingerprintManagerCompat", DoNotGenerateAcw = true)]
	public sealed class FingerprintManagerCompat : Java.Lang.Object {
		const int FingerprintErrorHwUnavailable = 1;

		FingerprintManagerCompat () {}

		public static FingerprintManagerCompat From (Context context) => new FingerprintManagerCompat ();

		public bool IsHardwareDetected => false;

		public bool HasEnrolledFingerprints => false;

		/// <summary>
		/// Calls the error callback at once, on the calling thread before returning, and ignores
		/// every other argument; the library reports through the handler later.
		/// </summary>
		public void Authenticate (CryptoObject crypto, int flags, AndroidX.Core.OS.CancellationSignal cancel, AuthenticationCallback callback, Handler handler) =>
			callback.OnAuthenticationError (FingerprintErrorHwUnavailable, new Java.Lang.String ("Fingerprint hardware not available."));

		[Register ("androidx/core/hardware/fingerprint/FingerprintManagerCompat$CryptoObject", DoNotGenerateAcw = true)]
		public class CryptoObject : Java.Lang.Object {}

		[Register ("androidx/core/hardware/fingerprint/FingerprintManagerCompat$AuthenticationResult", DoNotGenerateAcw = true)]
		public sealed class AuthenticationResult : Java.Lang.Object {}

		[Register ("androidx/core/hardware/fingerprint/FingerprintManagerCompat$AuthenticationCallback", DoNotGenerateAcw = true)]
		public abstract class AuthenticationCallback : Java.Lang.Object {
			public virtual void OnAuthenticationError (int errMsgId, Java.Lang.ICharSequence errString) {}
			public virtual void OnAuthenticationFailed () {}
			public virtual void OnAuthenticationHelp (int helpMsgId, Java.Lang.ICharSequence helpString) {}
			public virtual void OnAuthenticationSucceeded (AuthenticationResult result) {}
		}
	}
}
