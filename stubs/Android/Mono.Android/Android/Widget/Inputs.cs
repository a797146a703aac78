// Stand-in for Mono.Android's Android.Widget.EditText, ImageButton, CompoundButton, RadioButton, RadioGroup, Switch, Spinner and ProgressBar (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget {
	/// <summary>A text field: it keeps its text, input type, hint and colours.</summary>
	[Register ("android/widget/EditText", DoNotGenerateAcw = true)]
	public class EditText : TextView {
		protected EditText (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public EditText (Context context) : base (context) {}
		public EditText (Context context, IAttributeSet attrs) : base (context, attrs) { Hint = attrs?.GetAttributeValue (AndroidNamespace, "hint"); }
		/// <summary>
		/// The style arguments are dropped here and only the hint is read, while Android's EditText
		/// applies defStyleAttr and defStyleRes.
		/// </summary>
		public EditText (Context context, IAttributeSet attrs, int defStyleAttr) : this (context, attrs) {}
		public EditText (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) {}

		public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;

		public virtual ColorStateList HintTextColors { get; private set; }

		public virtual int HighlightColor { get; private set; }

		public virtual void SetHintTextColor (ColorStateList colors) => HintTextColors = colors;

		public virtual void SetHighlightColor (Color color) => HighlightColor = color;
	}

	/// <summary>An image button; AppCompat's inflation makes it tintable, so it keeps its background tint.</summary>
	[Register ("android/widget/ImageButton", DoNotGenerateAcw = true)]
	public class ImageButton : ImageView {
		protected ImageButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public ImageButton (Context context) : base (context) {}
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual ColorStateList SupportBackgroundTintList { get; set; }
	}

	/// <summary>A button with a checked state; a change is told to its listeners.</summary>
	[Register ("android/widget/CompoundButton", DoNotGenerateAcw = true)]
	public abstract class CompoundButton : Button {
		bool isChecked;

		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		protected CompoundButton (Context context) : base (context) {}
		protected CompoundButton (Context context, IAttributeSet attrs) : base (context, attrs) {}
		protected CompoundButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		protected CompoundButton (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		public virtual bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChange?.Invoke (this, new CheckedChangeEventArgs (value));
			}
		}

		/// <summary>A tap toggles the button, as on Android, then runs the click listeners.</summary>
		public override bool PerformClick ()
		{
			Checked = !Checked;
			return base.PerformClick ();
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public class CheckedChangeEventArgs : EventArgs {
			public CheckedChangeEventArgs (bool isChecked) { IsChecked = isChecked; }

			public bool IsChecked { get; }
		}
	}

	/// <summary>
	/// Tapping a checked RadioButton unchecks it here through CompoundButton's toggle, while
	/// Android's RadioButton only ever checks itself on a tap.
	/// </summary>
	[Register ("android/widget/RadioButton", DoNotGenerateAcw = true)]
	public class RadioButton : CompoundButton {
		protected RadioButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public RadioButton (Context context) : base (context) {}
		public RadioButton (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public RadioButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public RadioButton (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}
	}

	/// <summary>
	/// Checking one button here leaves its siblings checked, and the orientation starts horizontal;
	/// Android's RadioGroup unchecks the other buttons and starts vertical.
	/// </summary>
	[Register ("android/widget/RadioGroup", DoNotGenerateAcw = true)]
	public class RadioGroup : LinearLayout {
		protected RadioGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public RadioGroup (Context context) : base (context) {}
		public RadioGroup (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}

	/// <summary>A switch; it keeps its thumb and track tints.</summary>
	[Register ("android/widget/Switch", DoNotGenerateAcw = true)]
	public class Switch : CompoundButton {
		protected Switch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Switch (Context context) : base (context) {}
		public Switch (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public Switch (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public Switch (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		public virtual ColorStateList ThumbTintList { get; set; }

		public virtual ColorStateList TrackTintList { get; set; }
	}

	/// <summary>A drop-down list: it keeps its adapter.</summary>
	[Register ("android/widget/Spinner", DoNotGenerateAcw = true)]
	public class Spinner : ViewGroup {
		protected Spinner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Spinner (Context context) : base (context) {}
		public Spinner (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public Spinner (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		public virtual BaseAdapter Adapter { get; set; }
	}

	[Register ("android/widget/ProgressBar", DoNotGenerateAcw = true)]
	public class ProgressBar : View {
		protected ProgressBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public ProgressBar (Context context) : base (context) {}
		public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}
}
