/*
 * Binds a generic Java callback whose type parameter T is recorded only in the JavaTypeParameters
 * attribute; it does not extend IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/BraintreeResponseListener", "", "Com.Braintreepayments.Api.Interfaces.IBraintreeResponseListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface IBraintreeResponseListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Because T is erased, the argument arrives as Java.Lang.Object under descriptor
		// (Ljava/lang/Object;)V, and implementers must cast or convert it to the expected type
		// themselves.
		[Register ("onResponse", "(Ljava/lang/Object;)V", "GetOnResponse_Ljava_lang_Object_Handler:Com.Braintreepayments.Api.Interfaces.IBraintreeResponseListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnResponse (global::Java.Lang.Object p0);

	}
}
