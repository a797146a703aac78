// Stand-in for Google Play services Wallet's Android.Gms.Wallet.TransactionInfo and WalletConstants (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Gms.Wallet {
	/// <summary>A transaction's price and currency, kept as the builder sets them.</summary>
	[Register ("com/google/android/gms/wallet/TransactionInfo", DoNotGenerateAcw = true)]
	public sealed class TransactionInfo : Java.Lang.Object {
		public string CurrencyCode { get; private set; }
		public string TotalPrice { get; private set; }
		public int TotalPriceStatus { get; private set; }

		public static Builder NewBuilder () => new Builder ();

		[Register ("com/google/android/gms/wallet/TransactionInfo$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {
			readonly TransactionInfo info = new TransactionInfo ();

			public Builder SetCurrencyCode (string currencyCode) { info.CurrencyCode = currencyCode; return this; }
			public Builder SetTotalPrice (string totalPrice) { info.TotalPrice = totalPrice; return this; }
			public Builder SetTotalPriceStatus (int totalPriceStatus) { info.TotalPriceStatus = totalPriceStatus; return this; }
			/// <summary>
			/// Build returns the object without checking any field; Google Pay's builder throws
			/// when no currency code has been set, so a missing code goes through here unnoticed.
			/// </summary>
			public TransactionInfo Build () => info;
		}
	}

	[Register ("com/google/android/gms/wallet/WalletConstants", DoNotGenerateAcw = true)]
	public sealed class WalletConstants : Java.Lang.Object {
		public const int EnvironmentProduction = 1;
		public const int EnvironmentTest = 3;
		public const int TotalPriceStatusFinal = 3;
	}
}
