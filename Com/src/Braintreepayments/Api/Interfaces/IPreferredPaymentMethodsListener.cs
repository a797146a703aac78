/*
 * Maps a Java listener with one void method taking a PreferredPaymentMethodsResult model, and
 * makes it an IBraintreeListener subtype.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PreferredPaymentMethodsListener", "", "Com.Braintreepayments.Api.Interfaces.IPreferredPaymentMethodsListenerInvoker")]
	public partial interface IPreferredPaymentMethodsListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Descriptor (Lcom/braintreepayments/api/models/PreferredPaymentMethodsResult;)V means one
		/// result model argument and no return value; the connector names the handler the runtime
		/// uses to route Java calls to a managed implementation.
		/// </summary>
		[Register ("onPreferredPaymentMethodsFetched", "(Lcom/braintreepayments/api/models/PreferredPaymentMethodsResult;)V", "GetOnPreferredPaymentMethodsFetched_Lcom_braintreepayments_api_models_PreferredPaymentMethodsResult_Handler:Com.Braintreepayments.Api.Interfaces.IPreferredPaymentMethodsListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnPreferredPaymentMethodsFetched (global::Com.Braintreepayments.Api.Models.PreferredPaymentMethodsResult p0);

	}
}
