// Stand-in for Google Play services Wallet's Android.Gms.Wallet.WalletClass, PaymentsClient, PaymentDataRequest, PaymentData and AutoResolveHelper (Android host; see README "Stand-ins").
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.Gms.Wallet {
	/// <summary>com.google.android.gms.wallet.Wallet, the entry to the Google Pay API.</summary>
	[Register ("com/google/android/gms/wallet/Wallet", DoNotGenerateAcw = true)]
	public sealed class WalletClass : Java.Lang.Object {
		public static PaymentsClient GetPaymentsClient (Activity activity, WalletOptions options) => new PaymentsClient (options);

		[Register ("com/google/android/gms/wallet/Wallet$WalletOptions", DoNotGenerateAcw = true)]
		public sealed class WalletOptions : Java.Lang.Object {
			public int Environment { get; private set; }

			[Register ("com/google/android/gms/wallet/Wallet$WalletOptions$Builder", DoNotGenerateAcw = true)]
			public sealed class Builder : Java.Lang.Object {
				readonly WalletOptions options = new WalletOptions ();

				public Builder SetEnvironment (int environment) { options.Environment = environment; return this; }
				public WalletOptions Build () => options;
			}
		}
	}

	/// <summary>The Google Pay API client: a billing service, so it takes no payment here.</summary>
	[Register ("com/google/android/gms/wallet/PaymentsClient", DoNotGenerateAcw = true)]
	public class PaymentsClient : Java.Lang.Object {
		internal PaymentsClient (WalletClass.WalletOptions options) { Options = options; }

		internal WalletClass.WalletOptions Options { get; }

		/// <summary>Opens the payment sheet; its answer reaches the activity through AutoResolveHelper.</summary>
		public virtual Tasks.Task LoadPaymentData (PaymentDataRequest request) => new Tasks.Task ();
	}

	[Register ("com/google/android/gms/wallet/PaymentDataRequest", DoNotGenerateAcw = true)]
	public sealed class PaymentDataRequest : Java.Lang.Object {
		PaymentDataRequest (string json) { Json = json; }

		internal string Json { get; }

		public static PaymentDataRequest FromJson (string json) => new PaymentDataRequest (json);
	}

	[Register ("com/google/android/gms/wallet/PaymentData", DoNotGenerateAcw = true)]
	public sealed class PaymentData : Java.Lang.Object {
		internal string Json { get; set; }

		/// <summary>The payment data a result intent carries; no answer of the stand-in carries any.</summary>
		public static PaymentData GetFromIntent (Intent data) => null;

		public string ToJson () => Json;
	}

	[Register ("com/google/android/gms/wallet/AutoResolveHelper", DoNotGenerateAcw = true)]
	public sealed class AutoResolveHelper : Java.Lang.Object {
		/// <summary>
		/// Shows the sheet behind the task and hands its answer to the activity's OnActivityResult
		/// under the request code. Google Pay is a billing service: here the buyer cancels and
		/// nothing is paid.
		/// </summary>
		public static void ResolveTask (Tasks.Task task, Activity activity, int requestCode) =>
			activity.DispatchActivityResult (requestCode, Result.Canceled, null);
	}
}
