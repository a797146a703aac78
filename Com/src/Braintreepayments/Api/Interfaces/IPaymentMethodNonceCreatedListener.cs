/*
 * Maps a Java listener with one void method taking a PaymentMethodNonce model, and makes it an
 * IBraintreeListener subtype so it shares that base listener type.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PaymentMethodNonceCreatedListener", "", "Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceCreatedListenerInvoker")]
	public partial interface IPaymentMethodNonceCreatedListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The attribute ties this method to Java onPaymentMethodNonceCreated with descriptor
		/// (Lcom/braintreepayments/api/models/PaymentMethodNonce;)V; both must stay exact for calls
		/// to bind.
		/// </summary>
		[Register ("onPaymentMethodNonceCreated", "(Lcom/braintreepayments/api/models/PaymentMethodNonce;)V", "GetOnPaymentMethodNonceCreated_Lcom_braintreepayments_api_models_PaymentMethodNonce_Handler:Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceCreatedListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnPaymentMethodNonceCreated (global::Com.Braintreepayments.Api.Models.PaymentMethodNonce p0);

	}
}
