/*
 * Binds a Java callback that pairs a failure method taking a java.lang.Exception with a success
 * method taking a PaymentMethodNonce, both void. It has the same argument types as
 * IPayPalTwoFactorAuthCallback but different Java method names.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PaymentMethodNonceCallback", "", "Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceCallbackInvoker")]
	public partial interface IPaymentMethodNonceCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The Java method name failure is lowercase; the Register attribute, not the C# name
		/// Failure, decides which Java method this binds to.
		/// </summary>
		[Register ("failure", "(Ljava/lang/Exception;)V", "GetFailure_Ljava_lang_Exception_Handler:Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void Failure (global::Java.Lang.Exception p0);

		[Register ("success", "(Lcom/braintreepayments/api/models/PaymentMethodNonce;)V", "GetSuccess_Lcom_braintreepayments_api_models_PaymentMethodNonce_Handler:Com.Braintreepayments.Api.Interfaces.IPaymentMethodNonceCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void Success (global::Com.Braintreepayments.Api.Models.PaymentMethodNonce p0);

	}
}
