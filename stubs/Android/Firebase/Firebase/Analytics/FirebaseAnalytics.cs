// Stand-in for Xamarin.Firebase.Analytics' Firebase.Analytics.FirebaseAnalytics, the outside analytics service (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Firebase.Analytics {
	/// <summary>
	/// The analytics service: it keeps the events it is sent, the user properties and user id set on
	/// it and whether collection is on; nothing leaves the device.
	/// </summary>
	[Register ("com/google/firebase/analytics/FirebaseAnalytics", DoNotGenerateAcw = true)]
	public sealed class FirebaseAnalytics : Java.Lang.Object {
		static FirebaseAnalytics instance;

		FirebaseAnalytics () {}

		/// <summary>One instance for the app, as Android's.</summary>
		public static FirebaseAnalytics GetInstance (Context context) => instance ??= new FirebaseAnalytics ();

		public List<(string Name, Bundle Parameters)> Events { get; } = new List<(string, Bundle)> ();

		public Dictionary<string, string> UserProperties { get; } = new Dictionary<string, string> ();

		public string UserId { get; private set; }

		public bool AnalyticsCollectionEnabled { get; private set; } = true;

		public void LogEvent (string name, Bundle parameters) => Events.Add ((name, parameters));

		public void SetUserProperty (string name, string value) => UserProperties [name] = value;

		public void SetUserId (string id) => UserId = id;

		public void SetAnalyticsCollectionEnabled (bool enabled) => AnalyticsCollectionEnabled = enabled;

		public static class Event {
			public const string AddToCart = "add_to_cart";
			public const string RemoveFromCart = "remove_from_cart";
			public const string Purchase = "purchase";
			public const string ViewItem = "view_item";
		}

		public static class Param {
			public const string Currency = "currency";
			public const string Value = "value";
			public const string TransactionId = "transaction_id";
			public const string ItemId = "item_id";
			public const string ItemName = "item_name";
			public const string ItemCategory = "item_category";
			public const string Price = "price";
		}
	}
}
