// Stand-in for Mono.Android's Android.Widget.SeekBar and DatePicker (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget {
	/// <summary>Keeps its progress, maximum and thumb; a new progress is told to its change listener.</summary>
	[Register ("android/widget/SeekBar", DoNotGenerateAcw = true)]
	public class SeekBar : View {
		int progress;
		IOnSeekBarChangeListener listener;

		protected SeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public SeekBar (Context context) : base (context) {}
		public SeekBar (Context context, IAttributeSet attrs) : base (context, attrs) {}

		/// <summary>
		/// Lowering Max below Progress leaves Progress as it was here, while Android's setMax pulls
		/// the progress down to the new maximum.
		/// </summary>
		public virtual int Max { get; set; } = 100;

		public virtual int Progress {
			get => progress;
			set {
				var clamped = Math.Max (0, Math.Min (Max, value));
				if (clamped == progress)
					return;
				progress = clamped;
				listener?.OnProgressChanged (this, clamped, false);
			}
		}

		public virtual int ThumbOffset { get; set; }

		public virtual Drawable Thumb { get; private set; }

		public virtual void SetThumb (Drawable thumb) => Thumb = thumb;

		public virtual void SetOnSeekBarChangeListener (IOnSeekBarChangeListener l) => listener = l;

		[Register ("android/widget/SeekBar$OnSeekBarChangeListener", "", "Android.Widget.SeekBar/IOnSeekBarChangeListenerInvoker")]
		public interface IOnSeekBarChangeListener : IJavaObject {
			void OnProgressChanged (SeekBar seekBar, int progress, bool fromUser);
			void OnStartTrackingTouch (SeekBar seekBar);
			void OnStopTrackingTouch (SeekBar seekBar);
		}
	}

	/// <summary>Keeps the date it shows and its range (milliseconds since 1970).</summary>
	[Register ("android/widget/DatePicker", DoNotGenerateAcw = true)]
	public class DatePicker : ViewGroup {
		public DatePicker (Context context) : base (context) {}
		public DatePicker (Context context, IAttributeSet attrs) : base (context, attrs) {}

		/// <summary>
		/// The date starts at all zeros, so DateTime throws until UpdateDate runs, while Android's
		/// picker starts on today's date.
		/// </summary>
		public virtual int Year { get; private set; }

		/// <summary>Zero-based, as Android's.</summary>
		public virtual int Month { get; private set; }

		public virtual int DayOfMonth { get; private set; }

		public DateTime DateTime => new DateTime (Year, Month + 1, DayOfMonth);

		public virtual long MinDate { get; set; }

		public virtual long MaxDate { get; set; }

		public virtual void UpdateDate (int year, int month, int dayOfMonth)
		{
			Year = year;
			Month = month;
			DayOfMonth = dayOfMonth;
		}
	}
}
