// Stand-in for Mono.Android's Android.Widget.TextView, Button and ImageView (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget {
	/// <summary>Keeps its text, typeface, colour and size; a layout's android:text is its first text.</summary>
	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public class TextView : View {
		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public TextView (Context context) : base (context) {}
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs) { Text = attrs?.GetAttributeValue (AndroidNamespace, "text"); }
		public TextView (Context context, IAttributeSet attrs, int defStyleAttr) : this (context, attrs) {}
		public TextView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context, attrs) {}

		string text;

		/// <summary>A new text is told to the text-changed listeners, as a user's typing would be.</summary>
		public virtual string Text {
			get => text;
			set {
				var before = text ?? string.Empty;
				// Here, setting equal text skips the event (null counts as empty) and null is
				// stored as is, while Android's setText turns null into an empty string and
				// notifies its watchers every time.
				if (before == (value ?? string.Empty)) {
					text = value;
					return;
				}
				text = value;
				TextChanged?.Invoke (this, new Android.Text.TextChangedEventArgs (value ?? string.Empty, 0, before.Length, (value ?? string.Empty).Length));
			}
		}

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

		public virtual string Hint { get; set; }

		public virtual GravityFlags Gravity { get; set; }

		public virtual ColorStateList TextColors { get; private set; }

		public virtual Typeface Typeface { get; private set; }

		public virtual TypefaceStyle TypefaceStyle { get; private set; }

		public virtual Color CurrentTextColor { get; private set; }

		public virtual float TextSize { get; private set; }

		public virtual void SetTypeface (Typeface tf, [GeneratedEnum] TypefaceStyle style)
		{
			Typeface = tf;
			TypefaceStyle = style;
		}

		public virtual void SetTextColor (Color color) => CurrentTextColor = color;

		public virtual void SetTextColor (ColorStateList colors)
		{
			TextColors = colors;
			// A null list sets the colour to 0 here, while Android's setTextColor throws
			// NullPointerException for null.
			CurrentTextColor = new Color (colors?.DefaultColor ?? 0);
		}

		public virtual int TextAppearance { get; private set; }

		public virtual void SetTextAppearance (int resId) => TextAppearance = resId;

		/// <summary>
		/// The unit is ignored and the size is kept as given, while Android converts it to pixels,
		/// the unit TextSize reports.
		/// </summary>
		public virtual void SetTextSize ([GeneratedEnum] ComplexUnitType unit, float size) => TextSize = size;
	}

	[Register ("android/widget/Button", DoNotGenerateAcw = true)]
	public class Button : TextView {
		protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Button (Context context) : base (context) {}
		public Button (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public Button (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public Button (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}
	}

	/// <summary>Keeps the drawable it shows; a bitmap is shown as a BitmapDrawable.</summary>
	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public class ImageView : View {
		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public ImageView (Context context) : base (context) {}
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public ImageView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs) {}
		public ImageView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs) {}

		public virtual Drawable Drawable { get; private set; }

		public virtual void SetImageDrawable (Drawable drawable) => Drawable = drawable;

		public virtual void SetImageBitmap (Bitmap bm) => Drawable = bm != null ? new BitmapDrawable (Context?.Resources, bm) : null;

		public virtual ScaleType ImageScaleType { get; private set; }

		public virtual void SetScaleType (ScaleType scaleType) => ImageScaleType = scaleType;

		[Register ("android/widget/ImageView$ScaleType", DoNotGenerateAcw = true)]
		public sealed class ScaleType : Java.Lang.Enum {
			public static ScaleType FitCenter { get; } = new ScaleType ();
		}
	}
}
