// Stand-in for Mono.Android's Android.App.Dialog, AlertDialog, DatePickerDialog and TimePickerDialog (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Widget;

// The host example plays the rest of Android's part, the screen: it reads the dialogs that show.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Ralranor.App.Norravia.Host")]

namespace Android.App {
	/// <summary>
	/// A dialog keeps its listeners and whether it shows; nothing is drawn. Cancelling tells the
	/// cancel listener; any dismissal tells the dismiss listener once. The window manager's part:
	/// the dialogs that show, in the order shown.
	/// </summary>
	[Register ("android/app/Dialog", DoNotGenerateAcw = true)]
	public class Dialog : Java.Lang.Object, IDialogInterface {
		internal static readonly List<Dialog> Showing = new List<Dialog> ();

		IDialogInterfaceOnCancelListener cancelListener;
		IDialogInterfaceOnDismissListener dismissListener;
		IDialogInterfaceOnShowListener showListener;

		public Dialog (Context context) { Context = context; }

		public Context Context { get; }

		public virtual bool IsShowing { get; private set; }

		public virtual void SetOnCancelListener (IDialogInterfaceOnCancelListener listener) => cancelListener = listener;

		public virtual void SetOnDismissListener (IDialogInterfaceOnDismissListener listener) => dismissListener = listener;

		public virtual void SetOnShowListener (IDialogInterfaceOnShowListener listener) => showListener = listener;

		public virtual void Show ()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			lock (Showing)
				Showing.Add (this);
			showListener?.OnShow (this);
		}

		public virtual void Cancel ()
		{
			cancelListener?.OnCancel (this);
			Dismiss ();
		}

		public virtual void Dismiss ()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			lock (Showing)
				Showing.Remove (this);
			dismissListener?.OnDismiss (this);
		}
	}

	/// <summary>An alert dialog with up to three buttons; a button's click runs its handler and dismisses the dialog.</summary>
	[Register ("android/app/AlertDialog", DoNotGenerateAcw = true)]
	public class AlertDialog : Dialog {
		readonly Dictionary<int, Button> buttons = new Dictionary<int, Button> ();

		protected AlertDialog (Context context) : base (context) {}

		public virtual Button GetButton (int whichButton) => buttons.TryGetValue (whichButton, out var button) ? button : null;

		public virtual void SetButton (int whichButton, Java.Lang.ICharSequence text, EventHandler<DialogClickEventArgs> handler) =>
			SetButton (whichButton, text?.ToString (), handler);

		internal void SetButton (int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
		{
			var button = new Button (Context) { Text = text };
			button.Click += (s, e) => {
				handler?.Invoke (this, new DialogClickEventArgs (whichButton));
				Dismiss ();
			};
			buttons [whichButton] = button;
		}
	}

	/// <summary>The date picker dialog: its picker keeps the date; its own positive button (Android's "OK") tells the date-set listener, its negative one ("Cancel") cancels.</summary>
	[Register ("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
	public class DatePickerDialog : AlertDialog {
		public DatePickerDialog (Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base (context)
		{
			DatePicker = new DatePicker (context);
			DatePicker.UpdateDate (year, monthOfYear, dayOfMonth);
			SetButton ((int) DialogButtonType.Positive, "OK", (s, e) => listener?.OnDateSet (DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
			SetButton ((int) DialogButtonType.Negative, "Cancel", (s, e) => Cancel ());
		}

		public DatePicker DatePicker { get; }

		public virtual void SetButton3 (string text, EventHandler<DialogClickEventArgs> handler) => SetButton ((int) DialogButtonType.Neutral, text, handler);

		[Register ("android/app/DatePickerDialog$OnDateSetListener", "", "Android.App.DatePickerDialog/IOnDateSetListenerInvoker")]
		public interface IOnDateSetListener : IJavaObject {
			void OnDateSet (DatePicker view, int year, int month, int dayOfMonth);
		}
	}

	/// <summary>The time picker dialog: it keeps the time; its positive button ("OK") tells the time-set listener, its negative one ("Cancel") cancels.</summary>
	[Register ("android/app/TimePickerDialog", DoNotGenerateAcw = true)]
	public class TimePickerDialog : AlertDialog {
		public TimePickerDialog (Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base (context)
		{
			Hour = hourOfDay;
			Minute = minute;
			Is24HourView = is24HourView;
			SetButton ((int) DialogButtonType.Positive, "OK", (s, e) => callBack?.Invoke (this, new TimeSetEventArgs (Hour, Minute)));
			SetButton ((int) DialogButtonType.Negative, "Cancel", (s, e) => Cancel ());
		}

		public int Hour { get; private set; }

		public int Minute { get; private set; }

		public bool Is24HourView { get; }

		public virtual void UpdateTime (int hourOfDay, int minuteOfHour)
		{
			Hour = hourOfDay;
			Minute = minuteOfHour;
		}

		public class TimeSetEventArgs : EventArgs {
			public TimeSetEventArgs (int hourOfDay, int minute)
			{
				HourOfDay = hourOfDay;
				Minute = minute;
			}

			public int HourOfDay { get; }

			public int Minute { get; }
		}
	}
}
