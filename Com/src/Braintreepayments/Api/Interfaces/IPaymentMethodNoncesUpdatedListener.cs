/*
 * Maps a Java listener whose one void method receives a java.util.List of nonces, and makes it an
 * IBraintreeListener subtype. The System.Collections usings bring in the generic list type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PaymentMethodNoncesUpdatedListener", "", "Com.Braintreepayments.Api.Interfaces.IPaymentMethodNoncesUpdatedListenerInvoker")]
	public partial interface IPaymentMethodNoncesUpdatedListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The Java List is exposed as IList&lt;PaymentMethodNonce&gt;; the raw descriptor
		/// (Ljava/util/List;)V carries no element type, so the element type comes only from this
		/// managed declaration.
		/// </summary>
		[Register ("onPaymentMethodNoncesUpdated", "(Ljava/util/List;)V", "GetOnPaymentMethodNoncesUpdated_Ljava_util_List_Handler:Com.Braintreepayments.Api.Interfaces.IPaymentMethodNoncesUpdatedListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnPaymentMethodNoncesUpdated (global::System.Collections.Generic.IList<global::Com.Braintreepayments.Api.Models.PaymentMethodNonce> p0);

	}
}
