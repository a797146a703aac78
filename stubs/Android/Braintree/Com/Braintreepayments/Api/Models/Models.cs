// Stand-in for the Braintree Android SDK's com.braintreepayments.api.models classes the bindings name (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Com.Braintreepayments.Api.Models {
	[Register ("com/braintreepayments/api/models/BraintreePaymentResult", DoNotGenerateAcw = true)]
	public abstract class BraintreePaymentResult : Java.Lang.Object {}

	/// <summary>
	/// Holds no fields here, unlike the SDK class, which carries the merchant's gateway settings.
	/// </summary>
	[Register ("com/braintreepayments/api/models/Configuration", DoNotGenerateAcw = true)]
	public class Configuration : Java.Lang.Object {}

	[Register ("com/braintreepayments/api/models/PaymentMethodNonce", DoNotGenerateAcw = true)]
	public abstract class PaymentMethodNonce : Java.Lang.Object {
		public virtual string Nonce { get; set; }
	}

	[Register ("com/braintreepayments/api/models/PreferredPaymentMethodsResult", DoNotGenerateAcw = true)]
	public class PreferredPaymentMethodsResult : Java.Lang.Object {}

	[Register ("com/braintreepayments/api/models/ThreeDSecureLookup", DoNotGenerateAcw = true)]
	public class ThreeDSecureLookup : Java.Lang.Object {}

	[Register ("com/braintreepayments/api/models/ThreeDSecureRequest", DoNotGenerateAcw = true)]
	public class ThreeDSecureRequest : Java.Lang.Object {}

	[Register ("com/braintreepayments/api/models/UnionPayCapabilities", DoNotGenerateAcw = true)]
	public class UnionPayCapabilities : Java.Lang.Object {}
}
