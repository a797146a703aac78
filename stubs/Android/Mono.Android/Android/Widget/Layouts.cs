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
		/// <summary>
		/// The style arguments are dropped here, while Android's LinearLayout applies them.
		/// </summary>
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr) : this (context, attrs) {}
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) {}

		public virtual Orientation Orientation { get; set; }

		[Register ("android/widget/LinearLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new class LayoutParams : ViewGroup.MarginLayoutParams {
			public LayoutParams (int width, int height) : base (width, height) {}

			public float Weight { get; set; }
		}
	}

	public enum LayoutRules {
		LeftOf = 0,
		AlignParentLeft = 9,
		AlignParentRight = 11,
		CenterInParent = 13,
		CenterVertical = 15,
	}

	[Register ("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
	public class RelativeLayout : ViewGroup {
		protected RelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public RelativeLayout (Context context) : base (context) {}
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public RelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public RelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		/// <summary>Keeps its rules, each with the id of the view it refers to (-1 for one that refers to the parent).</summary>
		[Register ("android/widget/RelativeLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new class LayoutParams : ViewGroup.MarginLayoutParams {
			public LayoutParams (int width, int height) : base (width, height) {}

			public System.Collections.Generic.IDictionary<LayoutRules, int> Rules { get; } = new System.Collections.Generic.Dictionary<LayoutRules, int> ();

			public void AddRule (LayoutRules verb) => Rules [verb] = -1;

			/// <summary>
			/// A subject of 0 is kept as an entry in Rules here, while Android treats 0 as the rule
			/// being off, so that verb counts as not set.
			/// </summary>
			public void AddRule (LayoutRules verb, int subject) => Rules [verb] = subject;
		}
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
