/*
 * Maps a Java listener with a single void callback that receives a BraintreePaymentResult model.
 * The interface also extends IBraintreeListener, so an implementation is usable as that base
 * listener type too.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/BraintreePaymentResultListener", "", "Com.Braintreepayments.Api.Interfaces.IBraintreePaymentResultListenerInvoker")]
	public partial interface IBraintreePaymentResultListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The Java name and JNI signature in this attribute must match the Java method exactly, or
		/// the runtime cannot bind calls between the two sides.
		/// </summary>
		[Register ("onBraintreePaymentResult", "(Lcom/braintreepayments/api/models/BraintreePaymentResult;)V", "GetOnBraintreePaymentResult_Lcom_braintreepayments_api_models_BraintreePaymentResult_Handler:Com.Braintreepayments.Api.Interfaces.IBraintreePaymentResultListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnBraintreePaymentResult (global::Com.Braintreepayments.Api.Models.BraintreePaymentResult p0);

	}
}
