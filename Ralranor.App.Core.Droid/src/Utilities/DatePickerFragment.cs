/*
 * Shows a DatePickerDialog configured by a DatePickerConfig and reports one outcome to a callback.
 * The outcome is a date clamped to the configured bounds, or null on cancel or dismissal.
 * OnDateSet, OnCancel and OnDismiss share the _completed flag, so whichever runs first reports and
 * the others return early. Create it through NewInstance, which supplies the config and the
 * handler.
 */
namespace Ralranor.App.Core.Droid.Utilities;

using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.Fragment.App;
using Core.Contracts.UserInterface;

public class DatePickerFragment : AndroidX.Fragment.App.DialogFragment, DatePickerDialog.IOnDateSetListener
{
    private bool _completed;
    private Action<DateTime?> _dateSelectedHandler;
    private DatePickerConfig _config;

    public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
    {
        if (this._completed)
        {
            return;
        }

        this._completed = true;

        // Android months are zero-based, so monthOfYear 0 becomes January, month 1.
        var selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

        // A date earlier than MinDate is replaced by MinDate, and one later than MaxDate by
        // MaxDate.
        if (this._config.MinDate != null && selectedDate < this._config.MinDate.GetValueOrDefault())
        {
            selectedDate = this._config.MinDate.Value;
        }
        else if (this._config.MaxDate != null && selectedDate > this._config.MaxDate.GetValueOrDefault())
        {
            selectedDate = this._config.MaxDate.Value;
        }

        this._dateSelectedHandler?.Invoke(selectedDate);
    }

    public static DatePickerFragment NewInstance(DatePickerConfig config, Action<DateTime?> onDateSelected)
    {
        // A null handler is rejected here; a null config makes OnCreate close the fragment.
        if (onDateSelected == null) throw new ArgumentNullException(nameof(onDateSelected));

        var frag = new DatePickerFragment { _dateSelectedHandler = onDateSelected, _config = config };

        return frag;
    }

    /// <summary>
    /// A fragment recreated by the system has no config or handler, so it closes without showing a dialog.
    /// </summary>
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        if (this._config == null)
        {
            this._completed = true;
            // Turning off ShowsDialog before dismissing keeps the fragment from building a dialog,
            // because OnCreateDialog reads the config.
            this.ShowsDialog = false;
            this.DismissAllowingStateLoss();
        }
    }

    public override void OnCancel(IDialogInterface dialog)
    {
        base.OnCancel(dialog);

        // Cancelling also dismisses the dialog, so OnDismiss runs as well; the flag stops the
        // handler from getting a second null.
        if (this._completed)
        {
            return;
        }

        this._completed = true;

        this._dateSelectedHandler?.Invoke(null);
    }

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        // InitialDate.Month - 1 converts to the picker's zero-based month, and the + 1 in
        // OnDateSet undoes it.
        var dpd = new DatePickerDialog(
            this.Activity,
            Resource.Style.Datepicker,
            this,
            this._config.InitialDate.Year,
            this._config.InitialDate.Month - 1,
            this._config.InitialDate.Day);

        if (!string.IsNullOrWhiteSpace(this._config.PositiveButtonText))
        {
            // Reads the picker's current date and passes it through OnDateSet, subtracting 1 from
            // the month to match what OnDateSet expects.
            dpd.SetButton((int) DialogButtonType.Positive, new Java.Lang.String(this._config.PositiveButtonText), (s, e) =>
            {
                if (s is DatePickerDialog dialog)
                {
                    var selectedDate = dialog.DatePicker.DateTime;
                    this.OnDateSet(dialog.DatePicker, selectedDate.Year, selectedDate.Month - 1, selectedDate.Day);
                }
            });
        }

        if (!string.IsNullOrWhiteSpace(this._config.NegativeButtonText))
        {
            // The empty handler only gives the button a label. Closing the dialog then reaches
            // OnDismiss, which reports null.
            dpd.SetButton((int)DialogButtonType.Negative, new Java.Lang.String(this._config.NegativeButtonText), (s, e) => { });
        }

        if (!string.IsNullOrWhiteSpace(this._config.NeutralButtonText) && this._config.NeutralButtonAction != null)
        {
            dpd.SetButton3(this._config.NeutralButtonText, (sender, args) => { this._config.NeutralButtonAction.Invoke(); });
        }

        if (this._config.MinDate != null)
        {
            var epoch = new DateTime(1970, 1, 1);
            // The picker takes limits in milliseconds since the Unix epoch. The time of day is
            // dropped first, so a date one day after the epoch gives 86,400,000.
            dpd.DatePicker.MinDate = (long)(this._config.MinDate.Value.Date.AddYears(0) - epoch).TotalMilliseconds;
        }

        if (this._config.MaxDate != null)
        {
            var epoch = new DateTime(1970, 1, 1);
            dpd.DatePicker.MaxDate = (long)(this._config.MaxDate.Value.Date.AddYears(0) - epoch).TotalMilliseconds;
        }

        return dpd;
    }

    public override void OnDismiss(IDialogInterface dialog)
    {
        base.OnDismiss(dialog);

        if (this._completed)
        {
            return;
        }

        this._completed = true;

        this._dateSelectedHandler?.Invoke(null);
    }
}
