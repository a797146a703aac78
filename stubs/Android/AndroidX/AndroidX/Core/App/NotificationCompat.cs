// Stand-in for AndroidX Core's AndroidX.Core.App.NotificationCompat.Builder and NotificationManagerCompat (Android host; see README "Stand-ins").
using Android.App;
using Android.Content;
using Android.Runtime;

namespace AndroidX.Core.App {
	[Register ("androidx/core/app/NotificationCompat", DoNotGenerateAcw = true)]
	public class NotificationCompat : Java.Lang.Object {
		/// <summary>Builds a notification from what is set on it.</summary>
		[Register ("androidx/core/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object {
			readonly Notification notification = new Notification ();

			/// <summary>
			/// The context is ignored.
			/// </summary>
			public Builder (Context context, string channelId) { notification.ChannelId = channelId; }

			public virtual Builder SetContentTitle (Java.Lang.ICharSequence title) { notification.Title = title?.ToString (); return this; }

			public virtual Builder SetContentText (Java.Lang.ICharSequence text) { notification.Text = text?.ToString (); return this; }

			public virtual Builder SetSmallIcon (int icon) { notification.SmallIcon = icon; return this; }

			public virtual Builder SetAutoCancel (bool autoCancel) { notification.AutoCancel = autoCancel; return this; }

			public virtual Builder SetContentIntent (PendingIntent intent) { notification.ContentIntent = intent; return this; }

			/// <summary>
			/// Hands back the same object each call, so setters used after Build change a
			/// notification already built; NotificationCompat builds a new one each time.
			/// </summary>
			public virtual Notification Build () => notification;
		}
	}

	/// <summary>The app's view of the device's notifications, over its NotificationManager.</summary>
	[Register ("androidx/core/app/NotificationManagerCompat", DoNotGenerateAcw = true)]
	public sealed class NotificationManagerCompat : Java.Lang.Object {
		readonly NotificationManager manager;

		NotificationManagerCompat (NotificationManager manager) { this.manager = manager; }

		public static NotificationManagerCompat From (Context context) =>
			new NotificationManagerCompat ((NotificationManager) context.GetSystemService (Context.NotificationService));

		public bool AreNotificationsEnabled () => manager.AreNotificationsEnabled ();

		/// <summary>
		/// Only records the notification by id in the manager's Posted map; nothing is shown.
		/// </summary>
		public void Notify (int id, Notification notification)
		{
			lock (manager.Posted)
				manager.Posted [id] = notification;
		}

		public void Cancel (int id)
		{
			lock (manager.Posted)
				manager.Posted.Remove (id);
		}

		public void CancelAll ()
		{
			lock (manager.Posted)
				manager.Posted.Clear ();
		}
	}
}
