/*
 * Binds a Java listener with one void method taking a ThreeDSecureRequest model and a
 * java.lang.String; it does not extend IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/ThreeDSecurePrepareLookupListener", "", "Com.Braintreepayments.Api.Interfaces.IThreeDSecurePrepareLookupListenerInvoker")]
	public partial interface IThreeDSecurePrepareLookupListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// The descriptor ends in Ljava/lang/String;)V, so p1 is marshaled as a managed string and
		/// nothing is returned.
		/// </summary>
		[Register ("onPrepareLookupComplete", "(Lcom/braintreepayments/api/models/ThreeDSecureRequest;Ljava/lang/String;)V", "GetOnPrepareLookupComplete_Lcom_braintreepayments_api_models_ThreeDSecureRequest_Ljava_lang_String_Handler:Com.Braintreepayments.Api.Interfaces.IThreeDSecurePrepareLookupListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnPrepareLookupComplete (global::Com.Braintreepayments.Api.Models.ThreeDSecureRequest p0, string p1);

	}
}
