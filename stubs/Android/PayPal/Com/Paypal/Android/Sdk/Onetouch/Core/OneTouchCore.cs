// Stand-in for the PayPal One Touch library's Request, Result, fpti.FptiManager and sdk.PendingRequest classes (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Com.Paypal.Android.Sdk.Onetouch.Core {
	[Register ("com/paypal/android/sdk/onetouch/core/Request", DoNotGenerateAcw = true)]
	public abstract class Request : Java.Lang.Object {}

	[Register ("com/paypal/android/sdk/onetouch/core/Result", DoNotGenerateAcw = true)]
	public class Result : Java.Lang.Object {}
}

namespace Com.Paypal.Android.Sdk.Onetouch.Core.Fpti {
	[Register ("com/paypal/android/sdk/onetouch/core/fpti/FptiManager", DoNotGenerateAcw = true)]
	public class FptiManager : Java.Lang.Object {}
}

namespace Com.Paypal.Android.Sdk.Onetouch.Core.Sdk {
	[Register ("com/paypal/android/sdk/onetouch/core/sdk/PendingRequest", DoNotGenerateAcw = true)]
	public class PendingRequest : Java.Lang.Object {}
}
