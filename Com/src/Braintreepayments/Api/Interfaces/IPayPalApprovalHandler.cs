/*
 * Binds a Java handler interface whose single method takes a PayPal one-touch Request and an
 * IPayPalApprovalCallback, returning void. The callback type lives in this same namespace, so it
 * needs no qualification.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PayPalApprovalHandler", "", "Com.Braintreepayments.Api.Interfaces.IPayPalApprovalHandlerInvoker")]
	public partial interface IPayPalApprovalHandler : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// HandleApproval returns void; the IPayPalApprovalCallback in p1 offers OnCancel and
		/// OnComplete for reporting back.
		/// </summary>
		[Register ("handleApproval", "(Lcom/paypal/android/sdk/onetouch/core/Request;Lcom/braintreepayments/api/interfaces/PayPalApprovalCallback;)V", "GetHandleApproval_Lcom_paypal_android_sdk_onetouch_core_Request_Lcom_braintreepayments_api_interfaces_PayPalApprovalCallback_Handler:Com.Braintreepayments.Api.Interfaces.IPayPalApprovalHandlerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void HandleApproval (global::Com.Paypal.Android.Sdk.Onetouch.Core.Request p0, IPayPalApprovalCallback p1);

	}
}
