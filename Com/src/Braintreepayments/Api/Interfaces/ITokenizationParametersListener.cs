/*
 * Binds a Java listener whose one void method receives Google Play services wallet tokenization
 * parameters and a java.util.Collection; it does not extend IBraintreeListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/TokenizationParametersListener", "", "Com.Braintreepayments.Api.Interfaces.ITokenizationParametersListenerInvoker")]
	public partial interface ITokenizationParametersListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The Collection is surfaced as ICollection&lt;Java.Lang.Integer&gt;, so its elements are
		/// boxed Java integers rather than C# int and are read with IntValue().
		/// </summary>
		[Register ("onResult", "(Lcom/google/android/gms/wallet/PaymentMethodTokenizationParameters;Ljava/util/Collection;)V", "GetOnResult_Lcom_google_android_gms_wallet_PaymentMethodTokenizationParameters_Ljava_util_Collection_Handler:Com.Braintreepayments.Api.Interfaces.ITokenizationParametersListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnResult (global::Android.Gms.Wallet.PaymentMethodTokenizationParameters p0, global::System.Collections.Generic.ICollection<global::Java.Lang.Integer> p1);

	}
}
