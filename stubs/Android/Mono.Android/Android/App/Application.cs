// Stand-in for Mono.Android's Android.App.Application (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App {
	/// <summary>
	/// The app's one Application: it keeps its activity lifecycle callbacks and tells them each
	/// activity's steps, and holds the device's system services (one of each, made when first asked for).
	/// </summary>
	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public class Application : Context {
		readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks> ();
		static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object> ();

		internal static Application Instance { get; } = new Application ();

		public static Context Context => Instance;

		public virtual void RegisterActivityLifecycleCallbacks (IActivityLifecycleCallbacks callback)
		{
			lock (callbacks)
				callbacks.Add (callback);
		}

		public virtual void UnregisterActivityLifecycleCallbacks (IActivityLifecycleCallbacks callback)
		{
			lock (callbacks)
				callbacks.Remove (callback);
		}

		internal void Dispatch (Action<IActivityLifecycleCallbacks> call)
		{
			IActivityLifecycleCallbacks [] all;
			lock (callbacks)
				all = callbacks.ToArray ();
			foreach (var callback in all)
				call (callback);
		}

		/// <summary>
		/// Only these eight names give a service here; any other, such as the connectivity service,
		/// gives null, where the device would return its manager.
		/// </summary>
		internal static Java.Lang.Object GetService (string name)
		{
			lock (services) {
				if (!services.TryGetValue (name, out var service)) {
					service = name switch {
						AlarmService => new AlarmManager (),
						ClipboardService => new ClipboardManager (),
						InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
						JobSchedulerService => new Android.App.Job.JobScheduler (),
						LocationService => new Android.Locations.LocationManager (),
						NotificationService => new NotificationManager (),
						ShortcutService => new Android.Content.PM.ShortcutManager (),
						VibratorService => new Vibrator (),
						_ => null,
					};
					services [name] = service;
				}
				return service;
			}
		}

		[Register ("android/app/Application$ActivityLifecycleCallbacks", "", "Android.App.Application/IActivityLifecycleCallbacksInvoker")]
		public interface IActivityLifecycleCallbacks : IJavaObject {
			void OnActivityCreated (Activity activity, Bundle savedInstanceState);
			void OnActivityDestroyed (Activity activity);
			void OnActivityPaused (Activity activity);
			void OnActivityResumed (Activity activity);
			void OnActivitySaveInstanceState (Activity activity, Bundle outState);
			void OnActivityStarted (Activity activity);
			void OnActivityStopped (Activity activity);
		}
	}
}
