// Stand-in for AndroidX AppCompat's AndroidX.AppCompat.Widget.AppCompatRadioButton and AppCompatEditText (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace AndroidX.AppCompat.Widget {
	/// <summary>A radio button that keeps its button tint.</summary>
	[Register ("androidx/appcompat/widget/AppCompatRadioButton", DoNotGenerateAcw = true)]
	public class AppCompatRadioButton : RadioButton {
		protected AppCompatRadioButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public AppCompatRadioButton (Context context) : base (context) {}
		public AppCompatRadioButton (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public AppCompatRadioButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		/// <summary>
		/// Only stored here; AppCompat applies the tint list to the button drawable and redraws it.
		/// </summary>
		public virtual ColorStateList SupportButtonTintList { get; set; }

		public virtual PorterDuff.Mode SupportButtonTintMode { get; set; }
	}

	[Register ("androidx/appcompat/widget/AppCompatEditText", DoNotGenerateAcw = true)]
	public class AppCompatEditText : EditText {
		protected AppCompatEditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public AppCompatEditText (Context context) : base (context) {}
		public AppCompatEditText (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public AppCompatEditText (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
	}
}
