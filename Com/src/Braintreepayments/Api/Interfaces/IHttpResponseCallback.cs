/*
 * Binds a two-method Java callback, where failure takes a java.lang.Exception and success takes a
 * java.lang.String, both returning void; it is not an IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/HttpResponseCallback", "", "Com.Braintreepayments.Api.Interfaces.IHttpResponseCallbackInvoker")]
	public partial interface IHttpResponseCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		[Register ("failure", "(Ljava/lang/Exception;)V", "GetFailure_Ljava_lang_Exception_Handler:Com.Braintreepayments.Api.Interfaces.IHttpResponseCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void Failure (global::Java.Lang.Exception p0);

		/// <summary>
		/// The Java String parameter surfaces as a managed string converted by the binding runtime,
		/// so implementers never handle a Java.Lang.String wrapper here.
		/// </summary>
		[Register ("success", "(Ljava/lang/String;)V", "GetSuccess_Ljava_lang_String_Handler:Com.Braintreepayments.Api.Interfaces.IHttpResponseCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void Success (string p0);

	}
}
