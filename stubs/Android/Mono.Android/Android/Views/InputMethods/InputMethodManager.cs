// Stand-in for Mono.Android's Android.Views.InputMethods.InputMethodManager (Android host; see README "Stand-ins").
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Views.InputMethods {
	[Flags]
	public enum ShowFlags {
		Implicit = 1,
		Forced = 2,
	}

	[Flags]
	public enum HideSoftInputFlags {
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	/// <summary>The device's keyboard service: it keeps which view the keyboard was shown for, if any; nothing is drawn.</summary>
	[Register ("android/view/inputmethod/InputMethodManager", DoNotGenerateAcw = true)]
	public sealed class InputMethodManager : Java.Lang.Object {
		public View KeyboardTarget { get; private set; }

		public bool ShowSoftInput (View view, ShowFlags flags)
		{
			KeyboardTarget = view;
			return view != null;
		}

		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags)
		{
			var shown = KeyboardTarget != null;
			KeyboardTarget = null;
			return shown;
		}
	}
}
