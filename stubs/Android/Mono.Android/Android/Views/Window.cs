// Stand-in for Mono.Android's Android.Views.Window, WindowManagerLayoutParams, WindowManagerFlags and SoftInput (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.Views {
	[Flags]
	public enum WindowManagerFlags {
		KeepScreenOn = 128,
		Secure = 8192,
	}

	[Flags]
	public enum SoftInput {
		StateUnspecified = 0,
		StateHidden = 2,
		StateAlwaysHidden = 3,
		StateVisible = 4,
		AdjustResize = 16,
		AdjustPan = 32,
	}

	/// <summary>An activity's window: the decor view that holds its content, and the attributes the code sets.</summary>
	[Register ("android/view/Window", DoNotGenerateAcw = true)]
	public class Window : Java.Lang.Object {
		internal Window (Context context)
		{
			Context = context;
			DecorView = new FrameLayout (context);
		}

		public Context Context { get; }

		public virtual View DecorView { get; }

		public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams ();

		public virtual void SetFlags (WindowManagerFlags flags, WindowManagerFlags mask) =>
			Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

		public virtual void AddFlags (WindowManagerFlags flags) => SetFlags (flags, flags);

		public virtual void ClearFlags (WindowManagerFlags flags) => SetFlags (0, flags);

		public virtual void SetSoftInputMode (SoftInput mode) => Attributes.SoftInputMode = mode;

		internal void SetContentView (int layoutResID)
		{
			var decor = (ViewGroup) DecorView;
			decor.RemoveAllViews ();
			LayoutInflater.From (Context).Inflate (layoutResID, decor, true);
		}

		internal void SetContentView (View view)
		{
			var decor = (ViewGroup) DecorView;
			decor.RemoveAllViews ();
			decor.AddView (view);
		}
	}

	[Register ("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
	public class WindowManagerLayoutParams : ViewGroup.LayoutParams {
		public const float BrightnessOverrideNone = -1f;

		public WindowManagerLayoutParams () : base (MatchParent, MatchParent) {}

		public WindowManagerFlags Flags { get; set; }

		public SoftInput SoftInputMode { get; set; }

		public float ScreenBrightness { get; set; } = BrightnessOverrideNone;
	}
}
