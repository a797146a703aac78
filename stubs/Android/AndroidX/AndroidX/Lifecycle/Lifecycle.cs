// Stand-in for AndroidX Lifecycle's AndroidX.Lifecycle.Lifecycle, ILifecycleObserver, ILifecycleOwner and ProcessLifecycleOwner (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Lifecycle {
	using Activity = Android.App.Activity;

	[Register ("androidx/lifecycle/LifecycleObserver", "", "AndroidX.Lifecycle.ILifecycleObserverInvoker")]
	public interface ILifecycleObserver : IJavaObject {}

	[Register ("androidx/lifecycle/LifecycleOwner", "", "AndroidX.Lifecycle.ILifecycleOwnerInvoker")]
	public interface ILifecycleOwner : IJavaObject {
		Lifecycle Lifecycle { get; }
	}

	/// <summary>A lifecycle keeps its observers; an event calls each observer method marked for it.</summary>
	[Register ("androidx/lifecycle/Lifecycle", DoNotGenerateAcw = true)]
	public abstract class Lifecycle : Java.Lang.Object {
		readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver> ();

		public virtual void AddObserver (ILifecycleObserver observer)
		{
			lock (observers)
				observers.Add (observer);
		}

		public virtual void RemoveObserver (ILifecycleObserver observer)
		{
			lock (observers)
				observers.Remove (observer);
		}

		internal void HandleEvent (Type eventAttribute)
		{
			ILifecycleObserver [] all;
			lock (observers)
				all = observers.ToArray ();
			foreach (var observer in all)
				foreach (var method in observer.GetType ().GetMethods ().Where (m => m.IsDefined (eventAttribute, true)))
					method.Invoke (observer, null);
		}

		[Register ("androidx/lifecycle/Lifecycle$Event", DoNotGenerateAcw = true)]
		public sealed class Event : Java.Lang.Enum {
			/// <summary>Marks an observer method called on ON_RESUME.</summary>
			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnResumeAttribute : Attribute {}

			/// <summary>Marks an observer method called on ON_PAUSE.</summary>
			[AttributeUsage (AttributeTargets.Method)]
			public sealed class OnPauseAttribute : Attribute {}
		}
	}

	sealed class LifecycleRegistry : Lifecycle {}

	/// <summary>
	/// The whole app's lifecycle: resumed when its first activity resumes, paused when no activity
	/// is resumed any more, and resumed again when one resumes after that.
	/// </summary>
	[Register ("androidx/lifecycle/ProcessLifecycleOwner", DoNotGenerateAcw = true)]
	public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner, Application.IActivityLifecycleCallbacks {
		static readonly ProcessLifecycleOwner instance = new ProcessLifecycleOwner ();
		int resumedActivities;
		volatile bool resumed, paused;

		ProcessLifecycleOwner () { ((Application) Application.Context).RegisterActivityLifecycleCallbacks (this); }

		public static ILifecycleOwner Get () => instance;

		public Lifecycle Lifecycle { get; } = new LifecycleRegistry ();

		void Application.IActivityLifecycleCallbacks.OnActivityResumed (Activity activity)
		{
			if (Interlocked.Increment (ref resumedActivities) == 1 && (!resumed || paused)) {
				resumed = true;
				paused = false;
				Lifecycle.HandleEvent (typeof (Lifecycle.Event.OnResumeAttribute));
			}
		}

		/// <summary>As on Android, the app counts as paused only when no activity has resumed 700 ms after the last one paused.</summary>
		void Application.IActivityLifecycleCallbacks.OnActivityPaused (Activity activity)
		{
			if (Interlocked.Decrement (ref resumedActivities) == 0)
				Task.Delay (700).ContinueWith (_ => {
					if (resumedActivities == 0 && resumed && !paused) {
						paused = true;
						Lifecycle.HandleEvent (typeof (Lifecycle.Event.OnPauseAttribute));
					}
				});
		}

		void Application.IActivityLifecycleCallbacks.OnActivityCreated (Activity activity, Bundle savedInstanceState) {}
		void Application.IActivityLifecycleCallbacks.OnActivityDestroyed (Activity activity) {}
		void Application.IActivityLifecycleCallbacks.OnActivitySaveInstanceState (Activity activity, Bundle outState) {}
		void Application.IActivityLifecycleCallbacks.OnActivityStarted (Activity activity) {}
		void Application.IActivityLifecycleCallbacks.OnActivityStopped (Activity activity) {}
	}
}
