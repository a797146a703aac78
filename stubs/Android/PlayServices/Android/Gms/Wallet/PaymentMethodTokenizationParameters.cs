// Stand-in for Google Play services Wallet's Android.Gms.Wallet.PaymentMethodTokenizationParameters binding (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Gms.Wallet {
	[Register ("com/google/android/gms/wallet/PaymentMethodTokenizationParameters", DoNotGenerateAcw = true)]
	public sealed class PaymentMethodTokenizationParameters : Java.Lang.Object {}
}
