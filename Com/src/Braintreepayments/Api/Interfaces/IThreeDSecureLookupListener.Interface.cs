/*
 * Binds a Java listener with one void method taking a ThreeDSecureRequest and a ThreeDSecureLookup
 * model, in that order; it does not extend IBraintreeListener.
 */
using System;
using Android.Runtime;

namespace Com.Braintreepayments.Api.Interfaces {
	[Register ("com/braintreepayments/api/interfaces/ThreeDSecureLookupListener", "", "Com.Braintreepayments.Api.Interfaces.IThreeDSecureLookupListenerInvoker")]
	public partial interface IThreeDSecureLookupListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Argument order follows the JNI descriptor, request first and lookup second, so swapping
		/// p0 and p1 here would no longer match the Java signature.
		/// </summary>
		[Register ("onLookupComplete", "(Lcom/braintreepayments/api/models/ThreeDSecureRequest;Lcom/braintreepayments/api/models/ThreeDSecureLookup;)V", "GetOnLookupComplete_Lcom_braintreepayments_api_models_ThreeDSecureRequest_Lcom_braintreepayments_api_models_ThreeDSecureLookup_Handler:Com.Braintreepayments.Api.Interfaces.IThreeDSecureLookupListenerInvoker, Ralranor.App.Module.BraintreeBinding.Droid")]
		void OnLookupComplete (global::Com.Braintreepayments.Api.Models.ThreeDSecureRequest p0, global::Com.Braintreepayments.Api.Models.ThreeDSecureLookup p1);

	}
}
