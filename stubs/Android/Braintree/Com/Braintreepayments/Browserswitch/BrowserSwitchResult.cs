// Stand-in for the Braintree browser-switch library's com.braintreepayments.browserswitch.BrowserSwitchResult (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Com.Braintreepayments.Browserswitch {
	[Register ("com/braintreepayments/browserswitch/BrowserSwitchResult", DoNotGenerateAcw = true)]
	public class BrowserSwitchResult : Java.Lang.Object {}
}
