/*
 * Binds a Java callback with a parameterless void method and a void method taking an
 * android.content.Intent. IPayPalApprovalHandler in this namespace receives an implementation of
 * it as its second argument.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/PayPalApprovalCallback", "", "Com.Braintreepayments.Api.Interfaces.IPayPalApprovalCallbackInvoker")]
	public partial interface IPayPalApprovalCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		[Register ("onCancel", "()V", "GetOnCancelHandler:Com.Braintreepayments.Api.Interfaces.IPayPalApprovalCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnCancel ();

		/// <summary>
		/// Descriptor (Landroid/content/Intent;)V maps the argument to the Android.Content.Intent
		/// binding type, with no return value.
		/// </summary>
		[Register ("onComplete", "(Landroid/content/Intent;)V", "GetOnComplete_Landroid_content_Intent_Handler:Com.Braintreepayments.Api.Interfaces.IPayPalApprovalCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnComplete (global::Android.Content.Intent p0);

	}
}
