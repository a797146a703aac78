// Stand-in for the Braintree Android SDK's PayPalRequest, GooglePaymentRequest, PayPalAccountNonce, GooglePaymentCardNonce and PostalAddress (Android host; see README "Stand-ins").
using Android.Gms.Wallet;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Models {
	/// <summary>A PayPal request keeps what the builder calls set.</summary>
	[Register ("com/braintreepayments/api/models/PayPalRequest", DoNotGenerateAcw = true)]
	public class PayPalRequest : Java.Lang.Object {
		public PayPalRequest () {}

		public PayPalRequest (string amount) { Amount = amount; }

		public string Amount { get; }
		public string LocaleCode { get; private set; }
		public string CurrencyCode { get; private set; }
		public string LandingPageType { get; private set; }
		public string Intent { get; private set; }
		public string UserAction { get; private set; }
		public string BillingAgreementDescription { get; private set; }
		public bool IsShippingAddressRequired { get; private set; }

		public PayPalRequest InvokeLocaleCode (string localeCode) { LocaleCode = localeCode; return this; }
		public PayPalRequest InvokeCurrencyCode (string currencyCode) { CurrencyCode = currencyCode; return this; }
		public PayPalRequest InvokeLandingPageType (string landingPageType) { LandingPageType = landingPageType; return this; }
		public PayPalRequest InvokeIntent (string intent) { Intent = intent; return this; }
		public PayPalRequest InvokeUserAction (string userAction) { UserAction = userAction; return this; }
		public PayPalRequest InvokeBillingAgreementDescription (string description) { BillingAgreementDescription = description; return this; }
		public PayPalRequest ShippingAddressRequired (bool required) { IsShippingAddressRequired = required; return this; }
	}

	/// <summary>A Google Pay request keeps what the builder calls set.</summary>
	[Register ("com/braintreepayments/api/models/GooglePaymentRequest", DoNotGenerateAcw = true)]
	public class GooglePaymentRequest : Java.Lang.Object {
		/// <summary>
		/// Only these three options can be set here; the SDK request has more.
		/// </summary>
		public bool IsBillingAddressRequired { get; private set; }
		public bool IsEmailRequired { get; private set; }
		public TransactionInfo TransactionInfo { get; private set; }

		public GooglePaymentRequest BillingAddressRequired (bool required) { IsBillingAddressRequired = required; return this; }
		public GooglePaymentRequest EmailRequired (bool required) { IsEmailRequired = required; return this; }
		public GooglePaymentRequest InvokeTransactionInfo (TransactionInfo transactionInfo) { TransactionInfo = transactionInfo; return this; }
	}

	/// <summary>
	/// All settable here; in the SDK these are read-only values parsed from the PayPal response.
	/// </summary>
	[Register ("com/braintreepayments/api/models/PayPalAccountNonce", DoNotGenerateAcw = true)]
	public class PayPalAccountNonce : PaymentMethodNonce {
		public virtual string Email { get; set; }
		public virtual string FirstName { get; set; }
		public virtual string LastName { get; set; }
		public virtual PostalAddress BillingAddress { get; set; }
		public virtual PostalAddress ShippingAddress { get; set; }
	}

	[Register ("com/braintreepayments/api/models/GooglePaymentCardNonce", DoNotGenerateAcw = true)]
	public class GooglePaymentCardNonce : PaymentMethodNonce {}

	[Register ("com/braintreepayments/api/models/PostalAddress", DoNotGenerateAcw = true)]
	public class PostalAddress : Java.Lang.Object {
		public virtual string RecipientName { get; set; }
		public virtual string StreetAddress { get; set; }
		public virtual string PostalCode { get; set; }
		public virtual string Locality { get; set; }
		public virtual string CountryCodeAlpha2 { get; set; }

		/// <summary>The SDK counts an address without a country as empty.</summary>
		public virtual bool IsEmpty => string.IsNullOrEmpty (CountryCodeAlpha2);
	}
}
