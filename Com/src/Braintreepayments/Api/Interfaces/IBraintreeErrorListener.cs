/*
 * Binds the Java interface com/braintreepayments/api/interfaces/BraintreeErrorListener to a
 * managed interface with one void method taking a java.lang.Exception, and makes it a subtype of
 * IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/BraintreeErrorListener", "", "Com.Braintreepayments.Api.Interfaces.IBraintreeErrorListenerInvoker")]
	public partial interface IBraintreeErrorListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Java calls reach a managed implementation through the handler connector named in this
		/// attribute.
		/// </summary>
		[Register ("onError", "(Ljava/lang/Exception;)V", "GetOnError_Ljava_lang_Exception_Handler:Com.Braintreepayments.Api.Interfaces.IBraintreeErrorListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnError (global::Java.Lang.Exception p0);

	}
}
