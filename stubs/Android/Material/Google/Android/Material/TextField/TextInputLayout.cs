// Stand-in for Material Components' Google.Android.Material.TextField.TextInputLayout and TextInputEditText (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace Google.Android.Material.TextField {
	/// <summary>A text field's frame: it keeps its hint colours and end icon; its text field is its first EditText child.</summary>
	[Register ("com/google/android/material/textfield/TextInputLayout", DoNotGenerateAcw = true)]
	public class TextInputLayout : LinearLayout {
		public const int EndIconNone = 0;
		public const int EndIconPasswordToggle = 1;

		protected TextInputLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public TextInputLayout (Context context) : base (context) {}
		public TextInputLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public TextInputLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		public virtual EditText EditText {
			get {
				for (var i = 0; i < ChildCount; i++)
					if (GetChildAt (i) is EditText editText)
						return editText;
				return null;
			}
		}

		public virtual ColorStateList DefaultHintTextColor { get; set; }

		public virtual ColorStateList PlaceholderTextColor { get; set; }

		/// <summary>
		/// This stub only stores the mode; in Material, the password-toggle mode adds an end icon
		/// whose tap shows or hides the EditText's text.
		/// </summary>
		public virtual int EndIconMode { get; set; } = EndIconNone;
	}

	[Register ("com/google/android/material/textfield/TextInputEditText", DoNotGenerateAcw = true)]
	public class TextInputEditText : AppCompatEditText {
		protected TextInputEditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public TextInputEditText (Context context) : base (context) {}
		public TextInputEditText (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public TextInputEditText (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
	}
}
