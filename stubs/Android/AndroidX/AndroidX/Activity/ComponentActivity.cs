// Stand-in for AndroidX Activity's AndroidX.Activity.ComponentActivity, OnBackPressedDispatcher and OnBackPressedCallback (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Runtime;
using AndroidX.Lifecycle;

namespace AndroidX.Activity {
	[Register ("androidx/activity/ComponentActivity", DoNotGenerateAcw = true)]
	public class ComponentActivity : Android.App.Activity {
		OnBackPressedDispatcher onBackPressedDispatcher;

		/// <summary>Where the system's back gesture goes; with no callback it falls back to OnBackPressed.</summary>
		public OnBackPressedDispatcher OnBackPressedDispatcher => onBackPressedDispatcher ??= new OnBackPressedDispatcher (OnBackPressed);
	}

	/// <summary>Hands the back gesture to the newest enabled callback, or to its fallback when none is.</summary>
	[Register ("androidx/activity/OnBackPressedDispatcher", DoNotGenerateAcw = true)]
	public sealed class OnBackPressedDispatcher : Java.Lang.Object {
		readonly System.Action fallback;
		readonly List<OnBackPressedCallback> callbacks = new List<OnBackPressedCallback> ();

		internal OnBackPressedDispatcher (System.Action fallback) { this.fallback = fallback; }

		public void AddCallback (ILifecycleOwner owner, OnBackPressedCallback onBackPressedCallback) => callbacks.Add (onBackPressedCallback);

		public void OnBackPressed ()
		{
			for (var i = callbacks.Count - 1; i >= 0; i--)
				if (callbacks [i].Enabled) {
					callbacks [i].HandleOnBackPressed ();
					return;
				}
			fallback?.Invoke ();
		}
	}

	[Register ("androidx/activity/OnBackPressedCallback", DoNotGenerateAcw = true)]
	public abstract class OnBackPressedCallback : Java.Lang.Object {
		protected OnBackPressedCallback (bool enabled) { Enabled = enabled; }

		public bool Enabled { get; set; }

		public abstract void HandleOnBackPressed ();
	}
}
