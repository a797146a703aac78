/*
 * Maps a Java listener with one void method receiving a Configuration model, and makes it an
 * IBraintreeListener subtype.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/ConfigurationListener", "", "Com.Braintreepayments.Api.Interfaces.IConfigurationListenerInvoker")]
	public partial interface IConfigurationListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Descriptor (Lcom/braintreepayments/api/models/Configuration;)V means one Configuration
		/// argument and no return value; the handler connector routes Java invocations to a managed
		/// implementation through the named invoker type.
		/// </summary>
		[Register ("onConfigurationFetched", "(Lcom/braintreepayments/api/models/Configuration;)V", "GetOnConfigurationFetched_Lcom_braintreepayments_api_models_Configuration_Handler:Com.Braintreepayments.Api.Interfaces.IConfigurationListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnConfigurationFetched (global::Com.Braintreepayments.Api.Models.Configuration p0);

	}
}
