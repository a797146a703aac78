/*
 * Binds a Java listener in the browserswitch package with one void method taking an int, a
 * BrowserSwitchResult and an android.net.Uri.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Browserswitch {
	[Register ("com/braintreepayments/browserswitch/BrowserSwitchListener", "", "Com.Braintreepayments.Browserswitch.IBrowserSwitchListenerInvoker")]
	public partial interface IBrowserSwitchListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		[Register ("onBrowserSwitchResult", "(ILcom/braintreepayments/browserswitch/BrowserSwitchResult;Landroid/net/Uri;)V", "GetOnBrowserSwitchResult_ILcom_braintreepayments_browserswitch_BrowserSwitchResult_Landroid_net_Uri_Handler:Com.Braintreepayments.Browserswitch.IBrowserSwitchListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnBrowserSwitchResult (int p0, global::Com.Braintreepayments.Browserswitch.BrowserSwitchResult p1, global::Android.Net.Uri p2);

	}
}
