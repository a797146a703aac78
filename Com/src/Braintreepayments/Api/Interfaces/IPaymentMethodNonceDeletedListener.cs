/*
 * Maps a Java listener with one void method taking a PaymentMethodNonce model, and makes it an
 * IBraintreeListener subtype so it shares that base listener type.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PaymentMethodNonceDeletedListener", "", "Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceDeletedListenerInvoker")]
	public partial interface IPaymentMethodNonceDeletedListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The argument type is the same as in IPaymentMethodNonceCreatedListener, so only the Java
		/// method name onPaymentMethodNonceDeleted tells the two apart at binding time.
		/// </summary>
		[Register ("onPaymentMethodNonceDeleted", "(Lcom/braintreepayments/api/models/PaymentMethodNonce;)V", "GetOnPaymentMethodNonceDeleted_Lcom_braintreepayments_api_models_PaymentMethodNonce_Handler:Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceDeletedListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnPaymentMethodNonceDeleted (global::Com.Braintreepayments.Api.Models.PaymentMethodNonce p0);

	}
}
