// Stand-in for Mono.Android's Android.Widget.LinearLayout, RelativeLayout and FrameLayout (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget {
	public enum Orientation {
		Horizontal = 0,
		Vertical = 1,
	}

	[Register ("android/widget/LinearLayout", DoNotGenerateAcw = true)]
	public class LinearLayout : ViewGroup {
		protected LinearLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public LinearLayout (Context context) : base (context) {}
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			if (attrs?.GetAttributeValue (AndroidNamespace, "orientation") == "vertical")
				Orientation = Orientation.Vertical;
		}
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr) : this (context, attrs) {}
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) {}

		public virtual Orientation Orientation { get; set; }

		[Register ("android/widget/LinearLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new class LayoutParams : ViewGroup.LayoutParams {
			public LayoutParams (int width, int height) : base (width, height) {}
		}
	}

	[Register ("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
	public class RelativeLayout : ViewGroup {
		protected RelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public RelativeLayout (Context context) : base (context) {}
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public RelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public RelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}
	}

	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public class FrameLayout : ViewGroup {
		protected FrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public FrameLayout (Context context) : base (context) {}
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public FrameLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public FrameLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}
	}
}
