// Stand-in for Mono.Android's Android.App.AlarmManager, PendingIntent, Notification, NotificationChannel, NotificationManager and NotificationImportance (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.App {
	/// <summary>
	/// The device's alarm service: it keeps the alarms set, by their pending intent; no clock runs
	/// here to deliver them.
	/// </summary>
	[Register ("android/app/AlarmManager", DoNotGenerateAcw = true)]
	public class AlarmManager : Java.Lang.Object {
		public const int RtcWakeup = 0;

		public IDictionary<PendingIntent, long> Alarms { get; } = new Dictionary<PendingIntent, long> ();

		public virtual void Set (int type, long triggerAtMillis, PendingIntent operation)
		{
			lock (Alarms)
				Alarms [operation] = triggerAtMillis;
		}

		public virtual void Cancel (PendingIntent operation)
		{
			lock (Alarms)
				Alarms.Remove (operation);
		}
	}

	[Flags]
	public enum PendingIntentFlags {
		UpdateCurrent = 134217728,
		Immutable = 67108864,
	}

	/// <summary>An intent to send later: two made for the same kind, request code and target are the same one, as on Android.</summary>
	[Register ("android/app/PendingIntent", DoNotGenerateAcw = true)]
	public sealed class PendingIntent : Java.Lang.Object {
		PendingIntent (string kind, Context context, int requestCode, Intent intent)
		{
			Kind = kind;
			Context = context;
			RequestCode = requestCode;
			Intent = intent;
		}

		internal string Kind { get; }
		internal Context Context { get; }
		public int RequestCode { get; }
		public Intent Intent { get; }

		/// <summary>
		/// The flags are ignored here: each call makes a new object, and UpdateCurrent does not
		/// carry the new extras into an existing match as it does on Android.
		/// </summary>
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
			new PendingIntent ("activity", context, requestCode, intent);

		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
			new PendingIntent ("broadcast", context, requestCode, intent);

		/// <summary>
		/// Equality here looks only at the kind, request code and target activity class, so two
		/// intents that differ in action, data or categories still match; on Android those
		/// differences make them separate pending intents.
		/// </summary>
		public override bool Equals (object obj) =>
			obj is PendingIntent other && other.Kind == Kind && other.RequestCode == RequestCode && other.Intent?.ComponentType == Intent?.ComponentType;

		public override int GetHashCode () => HashCode.Combine (Kind, RequestCode, Intent?.ComponentType);
	}

	[Register ("android/app/Notification", DoNotGenerateAcw = true)]
	public class Notification : Java.Lang.Object {
		public string ChannelId { get; internal set; }
		public string Title { get; internal set; }
		public string Text { get; internal set; }
		public int SmallIcon { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }
		public bool AutoCancel { get; internal set; }
	}

	public enum NotificationImportance {
		Default = 3,
		High = 4,
	}

	[Register ("android/app/NotificationChannel", DoNotGenerateAcw = true)]
	public class NotificationChannel : Java.Lang.Object {
		public NotificationChannel (string id, Java.Lang.ICharSequence name, NotificationImportance importance)
		{
			Id = id;
			Name = name?.ToString ();
			Importance = importance;
		}

		public string Id { get; }
		public string Name { get; }
		public NotificationImportance Importance { get; }
		public string Description { get; set; }
		public int LightColor { get; set; }

		public bool ShouldVibrate { get; private set; }
		public bool ShouldShowLights { get; private set; }

		public void EnableVibration (bool vibration) => ShouldVibrate = vibration;

		public void EnableLights (bool lights) => ShouldShowLights = lights;
	}

	/// <summary>The device's notification shade and channels: it keeps what is posted and created.</summary>
	[Register ("android/app/NotificationManager", DoNotGenerateAcw = true)]
	public class NotificationManager : Java.Lang.Object {
		public IDictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel> ();

		public IDictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification> ();

		public virtual void CreateNotificationChannel (NotificationChannel channel)
		{
			lock (Channels)
				Channels [channel.Id] = channel;
		}

		/// <summary>
		/// Always true here; on Android this follows the user's notification settings for the app.
		/// </summary>
		public virtual bool AreNotificationsEnabled () => true;
	}
}
