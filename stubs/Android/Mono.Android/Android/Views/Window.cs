// Stand-in for Mono.Android's Android.Views.Window, IWindowManager, WindowMetrics, Display, WindowManagerLayoutParams, WindowManagerFlags and SoftInput (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.Views {
	[Flags]
	public enum WindowManagerFlags {
		NotTouchModal = 32,
		KeepScreenOn = 128,
		Secure = 8192,
		WatchOutsideTouch = 262144,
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

		/// <summary>
		/// The setter keeps the object it is given, while Android's setAttributes copies that
		/// object's fields into the window's own attributes, so later changes to the passed object
		/// don't reach the window there.
		/// </summary>
		public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams ();

		public virtual void SetFlags (WindowManagerFlags flags, WindowManagerFlags mask) =>
			Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

		public virtual void AddFlags (WindowManagerFlags flags) => SetFlags (flags, flags);

		public virtual void ClearFlags (WindowManagerFlags flags) => SetFlags (0, flags);

		public virtual void SetSoftInputMode (SoftInput mode) => Attributes.SoftInputMode = mode;

		public virtual void SetGravity (GravityFlags gravity) => Attributes.Gravity = gravity;

		public virtual IWindowManager WindowManager { get; } = new DeviceWindowManager ();

		/// <summary>The traversal of a frame, which the host draws: the layout pass, then the global-layout listeners.</summary>
		internal void PerformTraversals ()
		{
			DecorView.DispatchLayout ();
			DecorView.DispatchGlobalLayout ();
		}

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

		public GravityFlags Gravity { get; set; }

		public int X { get; set; }

		public int Y { get; set; }
	}

	[Register ("android/view/WindowManager", "", "Android.Views.IWindowManagerInvoker")]
	public interface IWindowManager : IJavaObject {
		WindowMetrics CurrentWindowMetrics { get; }
		Display DefaultDisplay { get; }
	}

	/// <summary>The device's window manager: a window fills the display, whose size is the device's display metrics.</summary>
	sealed class DeviceWindowManager : Java.Lang.Object, IWindowManager {
		static Android.Util.DisplayMetrics Metrics => Android.Content.Res.Resources.System.DisplayMetrics;

		public WindowMetrics CurrentWindowMetrics => new WindowMetrics (new Android.Graphics.Rect (0, 0, Metrics.WidthPixels, Metrics.HeightPixels));

		public Display DefaultDisplay { get; } = new Display ();
	}

	[Register ("android/view/WindowMetrics", DoNotGenerateAcw = true)]
	public sealed class WindowMetrics : Java.Lang.Object {
		internal WindowMetrics (Android.Graphics.Rect bounds) { Bounds = bounds; }

		public Android.Graphics.Rect Bounds { get; }
	}

	[Register ("android/view/Display", DoNotGenerateAcw = true)]
	public class Display : Java.Lang.Object {
		internal Display () {}

		/// <summary>
		/// Only Density, WidthPixels and HeightPixels are filled here, while Android's getMetrics
		/// also fills DensityDpi, Xdpi, Ydpi and ScaledDensity.
		/// </summary>
		public virtual void GetMetrics (Android.Util.DisplayMetrics outMetrics)
		{
			var metrics = Android.Content.Res.Resources.System.DisplayMetrics;
			outMetrics.Density = metrics.Density;
			outMetrics.WidthPixels = metrics.WidthPixels;
			outMetrics.HeightPixels = metrics.HeightPixels;
		}
	}
}
