// Stand-in for Mono.Android's Android.Views.View, IViewParent, ViewStates, MotionEvent and ViewTreeObserver (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views {
	public enum ViewStates {
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public interface IViewParent : IJavaObject {}

	[Flags]
	public enum GravityFlags {
		NoGravity = 0,
		CenterHorizontal = 1,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
		VerticalGravityMask = 112,
	}

	/// <summary>
	/// A view keeps what is set on it (id, tag, visibility, padding, listeners) and gives it back; it
	/// is never measured nor drawn, so its size stays 0. A click or touch reaches its listeners through
	/// <see cref="PerformClick"/> and <see cref="DispatchTouchEvent"/>.
	/// </summary>
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public class View : Java.Lang.Object {
		public const int NoId = -1;

		internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

		ViewStates visibility;
		ViewTreeObserver viewTreeObserver;

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public View (Context context) { Context = context; }

		/// <summary>From a layout: the id, tag and visibility the layout gives the view.</summary>
		public View (Context context, IAttributeSet attrs) : this (context)
		{
			if (attrs == null)
				return;
			Id = attrs.GetIdAttributeResourceValue (NoId);
			var tag = attrs.GetAttributeValue (AndroidNamespace, "tag");
			if (tag != null)
				Tag = new Java.Lang.String (tag);
			visibility = attrs.GetAttributeValue (AndroidNamespace, "visibility") switch {
				"gone" => ViewStates.Gone,
				"invisible" => ViewStates.Invisible,
				_ => ViewStates.Visible,
			};
		}

		public View (Context context, IAttributeSet attrs, int defStyleAttr) : this (context, attrs) {}

		public View (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) {}

		public Context Context { get; }

		public virtual int Id { get; set; } = NoId;

		public virtual Java.Lang.Object Tag { get; set; }

		public virtual string ContentDescription { get; set; }

		public virtual ViewStates Visibility {
			get => visibility;
			set {
				if (visibility == value)
					return;
				visibility = value;
				OnVisibilityChanged (this, value);
			}
		}

		public virtual float Alpha { get; set; } = 1f;

		public virtual bool Enabled { get; set; } = true;

		public virtual Android.Graphics.Drawables.Drawable Background { get; set; }

		public virtual GravityFlags ForegroundGravity { get; set; }

		static int nextGeneratedId = 1;

		/// <summary>A new id for a view made in code, as Android's: below the resource numbers.</summary>
		public static int GenerateViewId () => System.Threading.Interlocked.Increment (ref nextGeneratedId);

		Android.OS.WindowToken windowToken;

		/// <summary>The token of the window the view is attached to; none before it is attached.</summary>
		public virtual Android.OS.IBinder WindowToken => IsAttachedToWindow ? (RootView.windowToken ??= new Android.OS.WindowToken ()) : null;

		ViewPropertyAnimator animator;

		public ViewPropertyAnimator Animate () => animator ??= new ViewPropertyAnimator (this);

		View focused;

		public virtual bool IsFocused => RootView.focused == this;

		/// <summary>The view takes the focus of its view tree; the focus listeners of both views hear of it.</summary>
		public virtual bool RequestFocus ()
		{
			var previous = RootView.focused;
			RootView.focused = this;
			if (previous != this) {
				previous?.FocusChange?.Invoke (previous, new FocusChangeEventArgs (false));
				FocusChange?.Invoke (this, new FocusChangeEventArgs (true));
			}
			return true;
		}

		/// <summary>The view gives up the focus of its view tree.</summary>
		public virtual void ClearFocus ()
		{
			if (RootView.focused != this)
				return;
			RootView.focused = null;
			FocusChange?.Invoke (this, new FocusChangeEventArgs (false));
		}

		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;

		/// <summary>Nothing is laid out, so the window's visible frame is the root view's (empty) rectangle.</summary>
		public void GetWindowVisibleDisplayFrame (Rect outRect) => outRect?.Set (0, 0, RootView.Width, RootView.Height);

		/// <summary>The focused view of this view's tree, when it is this view or within it.</summary>
		public virtual View FindFocus ()
		{
			for (var view = RootView.focused; view != null; view = view.Parent as View)
				if (view == this)
					return RootView.focused;
			return null;
		}

		/// <summary>The view's states for its drawables; none is kept here.</summary>
		public int [] GetDrawableState () => new int [0];

		protected virtual void DrawableStateChanged () {}

		/// <summary>Nothing is laid out, so the view's rectangle is empty.</summary>
		public virtual void GetHitRect (Rect outRect) => outRect?.Set (0, 0, Width, Height);

		/// <summary>False, as on Android, for a view with no size: nothing is laid out here.</summary>
		public bool GetLocalVisibleRect (Rect r)
		{
			r?.Set (0, 0, Width, Height);
			return Width > 0 && Height > 0 && Visibility == ViewStates.Visible;
		}

		public virtual float TranslationY { get; set; }

		public int Width { get; private set; }

		public int Height { get; private set; }

		public virtual int PaddingLeft { get; private set; }
		public virtual int PaddingTop { get; private set; }
		public virtual int PaddingRight { get; private set; }
		public virtual int PaddingBottom { get; private set; }

		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

		public virtual IViewParent Parent { get; internal set; }

		public virtual View RootView => Parent is View parent ? parent.RootView : this;

		public virtual bool IsInEditMode => false;

		public virtual bool IsAttachedToWindow { get; private set; }

		public virtual ViewTreeObserver ViewTreeObserver => viewTreeObserver ??= new ViewTreeObserver ();

		protected virtual int SuggestedMinimumWidth => MinimumWidth;

		public virtual int MinimumWidth { get; private set; }

		public virtual int MinimumHeight { get; private set; }

		public virtual void SetMinimumWidth (int minWidth) => MinimumWidth = minWidth;

		public virtual void SetMinimumHeight (int minHeight) => MinimumHeight = minHeight;

		public event EventHandler Click;

		public event EventHandler<TouchEventArgs> Touch;

		public virtual void SetPadding (int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		/// <summary>Runs the click listeners, as a tap on the view would; false when it has none.</summary>
		public virtual bool PerformClick ()
		{
			if (Click == null)
				return false;
			Click (this, EventArgs.Empty);
			return true;
		}

		/// <summary>A touch goes to the touch listeners first and, when none handles it, to OnTouchEvent.</summary>
		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (Touch != null) {
				var args = new TouchEventArgs (true, e);
				Touch (this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent (e);
		}

		public virtual bool OnTouchEvent (MotionEvent e) => false;

		public virtual View FindViewById (int id) => id != NoId ? FindViewTraversal (id) : null;

		public T FindViewById<T> (int id) where T : View => FindViewById (id) as T;

		internal virtual View FindViewTraversal (int id) => Id == id ? this : null;

		public virtual void Invalidate () {}

		public static int ResolveSizeAndState (int size, int measureSpec, int childMeasuredState) => size;

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight) {}

		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec) {}

		protected virtual void OnDraw (Canvas canvas) {}

		protected virtual void OnVisibilityChanged (View changedView, [GeneratedEnum] ViewStates visibility) {}

		protected virtual void OnAttachedToWindow () {}

		protected virtual void OnDetachedFromWindow () {}

		/// <summary>The layout pass of a frame: nothing is measured; a view that makes its children then makes them.</summary>
		internal virtual void DispatchLayout () {}

		internal virtual void DispatchGlobalLayout () => viewTreeObserver?.DispatchOnGlobalLayout ();

		internal virtual void DispatchAttachedToWindow ()
		{
			IsAttachedToWindow = true;
			OnAttachedToWindow ();
		}

		internal virtual void DispatchDetachedFromWindow ()
		{
			IsAttachedToWindow = false;
			OnDetachedFromWindow ();
		}

		public class FocusChangeEventArgs : EventArgs {
			public FocusChangeEventArgs (bool hasFocus) { HasFocus = hasFocus; }

			public bool HasFocus { get; }
		}

		public class TouchEventArgs : EventArgs {
			public TouchEventArgs (bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }

			public MotionEvent Event { get; }
		}
	}

	public enum MotionEventActions {
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
		Outside = 4,
	}

	/// <summary>A touch event as the host hands it over: its action and where it is.</summary>
	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed class MotionEvent : Java.Lang.Object {
		float x, y;

		MotionEvent (MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
			new MotionEvent (action, x, y);

		public MotionEventActions Action { get; }

		public float GetX () => x;

		public float GetY () => y;
	}

	/// <summary>The view tree's observer: it keeps its global-layout listeners; no layout pass runs here to call them.</summary>
	[Register ("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
	public sealed class ViewTreeObserver : Java.Lang.Object {
		public event EventHandler GlobalLayout;

		public event EventHandler ScrollChanged;

		public bool IsAlive => true;

		readonly System.Collections.Generic.List<IOnGlobalLayoutListener> globalLayoutListeners = new System.Collections.Generic.List<IOnGlobalLayoutListener> ();

		public void AddOnGlobalLayoutListener (IOnGlobalLayoutListener listener) => globalLayoutListeners.Add (listener);

		internal void DispatchOnGlobalLayout ()
		{
			GlobalLayout?.Invoke (this, EventArgs.Empty);
			foreach (var listener in globalLayoutListeners.ToArray ())
				listener.OnGlobalLayout ();
		}

		[Register ("android/view/ViewTreeObserver$OnGlobalLayoutListener", "", "Android.Views.ViewTreeObserver/IOnGlobalLayoutListenerInvoker")]
		public interface IOnGlobalLayoutListener : IJavaObject {
			void OnGlobalLayout ();
		}
	}
}
