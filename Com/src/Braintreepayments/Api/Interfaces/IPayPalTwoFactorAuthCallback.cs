/*
 * Binds a Java callback with two void methods, one taking a java.lang.Exception and one taking a
 * PaymentMethodNonce model; it does not extend IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PayPalTwoFactorAuthCallback", "", "Com.Braintreepayments.Api.Interfaces.IPayPalTwoFactorAuthCallbackInvoker")]
	public partial interface IPayPalTwoFactorAuthCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The argument is a Java.Lang.Exception, not a System.Exception, so managed code inspects
		/// it through the Java exception wrapper.
		/// </summary>
		[Register ("onLookupFailure", "(Ljava/lang/Exception;)V", "GetOnLookupFailure_Ljava_lang_Exception_Handler:Com.Braintreepayments.Api.Interfaces.IPayPalTwoFactorAuthCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnLookupFailure (global::Java.Lang.Exception p0);

		/// <summary>
		/// Descriptor (Lcom/braintreepayments/api/models/PaymentMethodNonce;)V means one nonce
		/// model argument and no return value.
		/// </summary>
		[Register ("onLookupResult", "(Lcom/braintreepayments/api/models/PaymentMethodNonce;)V", "GetOnLookupResult_Lcom_braintreepayments_api_models_PaymentMethodNonce_Handler:Com.Braintreepayments.Api.Interfaces.IPayPalTwoFactorAuthCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnLookupResult (global::Com.Braintreepayments.Api.Models.PaymentMethodNonce p0);

	}
}
