/*
 * Binds a Java interface with a parameterless void run method and a parameterless shouldRun method
 * returning a boolean.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/QueuedCallback", "", "Com.Braintreepayments.Api.Interfaces.IQueuedCallbackInvoker")]
	public partial interface IQueuedCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		[Register ("run", "()V", "GetRunHandler:Com.Braintreepayments.Api.Interfaces.IQueuedCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void Run ();

		/// <summary>
		/// Descriptor ()Z means no arguments and a Java boolean result, which maps to C# bool.
		/// </summary>
		[Register ("shouldRun", "()Z", "GetShouldRunHandler:Com.Braintreepayments.Api.Interfaces.IQueuedCallbackInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		bool ShouldRun ();

	}
}
