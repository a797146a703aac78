// Stand-in for the Braintree Android SDK's com.braintreepayments.api.BraintreeFragment, PayPal and GooglePayment (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.Reflection;
using AndroidX.AppCompat.App;
using Com.Braintreepayments.Api.Interfaces;
using Com.Braintreepayments.Api.Models;
using Android.Runtime;

namespace Com.Braintreepayments.Api {
	/// <summary>
	/// The drop-in's fragment on an activity: it keeps its listeners and posts each flow's answer to
	/// them. Braintree is a billing service: here the buyer cancels every flow, unless a test's own
	/// call has set <see cref="Answer"/>.
	/// </summary>
	[Register ("com/braintreepayments/api/BraintreeFragment", DoNotGenerateAcw = true)]
	public class BraintreeFragment : Java.Lang.Object {
		readonly List<IBraintreeListener> listeners = new List<IBraintreeListener> ();

		BraintreeFragment (AppCompatActivity activity, string authorization)
		{
			Activity = activity;
			Authorization = authorization;
		}

		/// <summary>Set only by a test's own call: answers a flow (its fragment and request code) in the buyer's place.</summary>
		public static Action<BraintreeFragment, int> Answer { get; set; }

		public AppCompatActivity Activity { get; }

		public string Authorization { get; }

		public static BraintreeFragment NewInstance (AppCompatActivity activity, string authorization) => new BraintreeFragment (activity, authorization);

		public virtual void AddListener (IBraintreeListener listener) => listeners.Add (listener);

		public virtual void PostCallback (PaymentMethodNonce nonce) => Post ("onPaymentMethodNonceCreated", nonce);

		public virtual void PostCallback (Java.Lang.Exception error) => Post ("onError", error);

		public virtual void PostCancelCallback (int requestCode) => Post ("onCancel", requestCode);

		internal void AnswerFlow (int requestCode)
		{
			if (Answer != null)
				Answer (this, requestCode);
			else
				PostCancelCallback (requestCode);
		}

		/// <summary>
		/// The SDK calls a listener's Java method; the bound listener interfaces name it in their
		/// [Register], so each listener that has the method gets the call.
		/// </summary>
		internal static void Post (IEnumerable<IJavaObject> listeners, string javaMethod, object argument)
		{
			foreach (var listener in listeners)
				foreach (var type in listener.GetType ().GetInterfaces ())
					foreach (var method in type.GetMethods ())
						if (method.GetCustomAttribute<RegisterAttribute> ()?.Name == javaMethod)
							method.Invoke (listener, new [] { argument });
		}

		void Post (string javaMethod, object argument) => Post (listeners.ToArray (), javaMethod, argument);
	}

	[Register ("com/braintreepayments/api/PayPal", DoNotGenerateAcw = true)]
	public class PayPal : Java.Lang.Object {
		const int RequestCode = 13591; // BraintreeRequestCodes.PAYPAL

		public static void RequestOneTimePayment (BraintreeFragment fragment, PayPalRequest request) => fragment.AnswerFlow (RequestCode);

		public static void RequestBillingAgreement (BraintreeFragment fragment, PayPalRequest request) => fragment.AnswerFlow (RequestCode);
	}

	[Register ("com/braintreepayments/api/GooglePayment", DoNotGenerateAcw = true)]
	public class GooglePayment : Java.Lang.Object {
		const int RequestCode = 13593; // BraintreeRequestCodes.GOOGLE_PAYMENT

		/// <summary>No Google Pay wallet is set up on this host, so the answer is false.</summary>
		public static void IsReadyToPay (BraintreeFragment fragment, IJavaObject listener) =>
			BraintreeFragment.Post (new [] { listener }, "onResponse", Java.Lang.Boolean.False);

		public static void RequestPayment (BraintreeFragment fragment, GooglePaymentRequest request) => fragment.AnswerFlow (RequestCode);
	}
}
