// Stand-in for Mono.Android's Android.App.Activity (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App {
	/// <summary>
	/// An activity keeps the intent it was started with and its window; the stand-in plays Android's
	/// part in its lifecycle: a started activity is created, started and resumed (the one it covers is
	/// paused), and a finished one is paused, stopped and destroyed (the one beneath is resumed).
	/// Each step is told to the application's lifecycle callbacks.
	/// </summary>
	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public class Activity : Context {
		static readonly List<Activity> backStack = new List<Activity> ();
		static readonly object backStackLock = new object ();

		Window window;
		bool created, resumed;

		public virtual Intent Intent { get; set; }

		public virtual bool IsFinishing { get; private set; }

		public virtual bool IsDestroyed { get; private set; }

		public Application Application => Application.Instance;

		public virtual Window Window => window ??= new Window (this);

		public virtual LayoutInflater LayoutInflater => new LayoutInflater (this);

		public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

		public virtual void SetContentView (int layoutResID) => Window.SetContentView (layoutResID);

		public virtual void SetContentView (View view) => Window.SetContentView (view);

		public virtual View FindViewById (int id) => Window.DecorView.FindViewById (id);

		public virtual View CurrentFocus => Window.DecorView.FindFocus ();

		public virtual IWindowManager WindowManager => Window.WindowManager;

		/// <summary>No home screen or other task is here to come in front, so the task stays where it is.</summary>
		public virtual bool MoveTaskToBack (bool nonRoot) => false;

		public T FindViewById<T> (int id) where T : View => FindViewById (id) as T;

		/// <summary>There is no looper here: the action runs at once, on the calling thread.</summary>
		public virtual void RunOnUiThread (Action action) => action ();

		public virtual void Finish ()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			if (!created)
				return;
			Activity beneath;
			lock (backStackLock) {
				var wasTop = backStack.Count > 0 && backStack [backStack.Count - 1] == this;
				backStack.Remove (this);
				beneath = wasTop && backStack.Count > 0 ? backStack [backStack.Count - 1] : null;
			}
			if (resumed) {
				resumed = false;
				OnPause ();
			}
			OnStop ();
			Window.DecorView.DispatchDetachedFromWindow ();
			IsDestroyed = true;
			OnDestroy ();
			beneath?.Resume ();
		}

		public virtual void OnBackPressed () => Finish ();

		/// <summary>A touch that no view of the activity handled, or one outside its window.</summary>
		public virtual bool OnTouchEvent (MotionEvent e) => false;

		public virtual void OnRequestPermissionsResult (int requestCode, string [] permissions, [GeneratedEnum] Permission [] grantResults) {}

		/// <summary>Android's rule: true once the user has denied the permission in a prompt.</summary>
		public virtual bool ShouldShowRequestPermissionRationale (string permission) => PackageManager.DeniedOnce.Contains (permission);

		protected virtual void OnCreate (Bundle savedInstanceState) => Application.Dispatch (c => c.OnActivityCreated (this, savedInstanceState));

		protected virtual void OnStart () => Application.Dispatch (c => c.OnActivityStarted (this));

		protected virtual void OnResume () => Application.Dispatch (c => c.OnActivityResumed (this));

		protected virtual void OnPause () => Application.Dispatch (c => c.OnActivityPaused (this));

		protected virtual void OnStop () => Application.Dispatch (c => c.OnActivityStopped (this));

		protected virtual void OnDestroy () => Application.Dispatch (c => c.OnActivityDestroyed (this));

		protected virtual void OnSaveInstanceState (Bundle outState) {}

		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) {}

		/// <summary>Android's part in starting an activity: hand it its intent, create, start and resume it.</summary>
		internal void Create (Intent intent)
		{
			Intent = intent;
			created = true;
			Activity covered;
			lock (backStackLock) {
				covered = backStack.Count > 0 ? backStack [backStack.Count - 1] : null;
				backStack.Add (this);
			}
			OnCreate (null);
			if (IsFinishing)
				return;
			if (covered != null && covered.resumed) {
				covered.resumed = false;
				covered.OnPause ();
			}
			OnStart ();
			Window.DecorView.DispatchAttachedToWindow ();
			// An activity that started another one while it was being created stays beneath it.
			lock (backStackLock)
				if (backStack [backStack.Count - 1] != this)
					return;
			Resume ();
			// An activity declared without history is finished once another covers it.
			if (covered != null && Attribute.GetCustomAttribute (covered.GetType (), typeof (ActivityAttribute), false) is ActivityAttribute { NoHistory: true })
				covered.Finish ();
		}

		void Resume ()
		{
			if (resumed || IsFinishing)
				return;
			resumed = true;
			OnResume ();
		}

		/// <summary>Android's part in answering a request this activity started for a result.</summary>
		internal void DispatchActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);
	}
}
