// Stand-in for the Braintree Android SDK's com.braintreepayments.api.interfaces.BraintreeListener (Android host; see README "Stand-ins").
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Braintreepayments.Api.Interfaces {
	/// <summary>Marker interface of every Braintree listener; it has no methods.</summary>
	[Register ("com/braintreepayments/api/interfaces/BraintreeListener", "", "Com.Braintreepayments.Api.Interfaces.IBraintreeListenerInvoker")]
	public interface IBraintreeListener : IJavaObject, IDisposable, IJavaPeerable {}
}
