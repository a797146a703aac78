/*
 * Binds a Java listener with two void methods, one taking a UnionPayCapabilities model and one
 * taking a java.lang.String and a boolean; it extends IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/UnionPayListener", "", "Com.Braintreepayments.Api.Interfaces.IUnionPayListenerInvoker")]
	public partial interface IUnionPayListener : global::Com.Braintreepayments.Api.Interfaces.IBraintreeListener, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		[Register ("onCapabilitiesFetched", "(Lcom/braintreepayments/api/models/UnionPayCapabilities;)V", "GetOnCapabilitiesFetched_Lcom_braintreepayments_api_models_UnionPayCapabilities_Handler:Com.Braintreepayments.Api.Interfaces.IUnionPayListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnCapabilitiesFetched (global::Com.Braintreepayments.Api.Models.UnionPayCapabilities p0);

		/// <summary>
		/// Descriptor (Ljava/lang/String;Z)V means a Java String mapped to string, then a Java
		/// boolean mapped to bool; the Z in the handler name
		/// GetOnSmsCodeSent_Ljava_lang_String_ZHandler mirrors that boolean.
		/// </summary>
		[Register ("onSmsCodeSent", "(Ljava/lang/String;Z)V", "GetOnSmsCodeSent_Ljava_lang_String_ZHandler:Com.Braintreepayments.Api.Interfaces.IUnionPayListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnSmsCodeSent (string p0, bool p1);

	}
}
