// Stand-in for the Braintree Android SDK's com.braintreepayments.api.interfaces.BraintreeCancelListener (Android host; see README "Stand-ins").
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/BraintreeCancelListener", "", "Com.Braintreepayments.Api.Interfaces.IBraintreeCancelListenerInvoker")]
	public interface IBraintreeCancelListener : IBraintreeListener, IJavaObject, IDisposable, IJavaPeerable {
		/// <summary>The buyer left the flow started under this request code.</summary>
		[Register ("onCancel", "(I)V", "")]
		void OnCancel (int requestCode);
	}
}
