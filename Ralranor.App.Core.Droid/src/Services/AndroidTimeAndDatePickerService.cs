/*
 * Shows the platform date and time pickers on the top activity and turns each user answer into a
 * task, which every picker completes from its own callbacks through a TaskCompletionSource. The
 * date picker is a fragment and so needs a FragmentActivity, while the time picker needs any
 * activity. Each dialog is built and shown on the UI thread, and the combined call awaits the date
 * before it asks for the time.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using AndroidX.Fragment.App;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Droid.Utilities;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Shows Android's date and time pickers on the top activity; each answer is null when the user
    /// cancels or no activity is shown.
    /// </summary>
    public class AndroidTimeAndDatePickerService : ITimeAndDatePickerService
    {
        private const string DatePickerTag = "DatePicker";

        private readonly ICoreApp _coreApp;

        public AndroidTimeAndDatePickerService(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public Task<DateTime?> GetDate(DatePickerConfig config)
        {
            var tcs = new TaskCompletionSource<DateTime?>();
            // Without a FragmentActivity the fragment cannot be shown, so the task completes at
            // once instead of never.
            if (TopActivity.Of(_coreApp) is FragmentActivity activity)
            {
                // TrySetResult keeps only the first answer, so a callback that fires again cannot
                // throw.
                activity.RunOnUiThread(() =>
                    DatePickerFragment.NewInstance(config, date => tcs.TrySetResult(date)).Show(activity.SupportFragmentManager, DatePickerTag));
            }
            else
            {
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        /// <summary>
        /// The time is that of the initial date; the answer keeps the initial date's day.
        /// </summary>
        public Task<DateTime?> GetTime(DatePickerConfig config)
        {
            var tcs = new TaskCompletionSource<DateTime?>();
            var activity = TopActivity.Of(_coreApp);
            if (activity == null)
            {
                tcs.TrySetResult(null);
                return tcs.Task;
            }

            var initial = config.InitialDate;
            // The designator "t" marks a 12-hour pattern: "h:mm tt" gives false, "HH:mm" gives
            // true.
            var is24Hour = !CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t");
            activity.RunOnUiThread(() =>
            {
                var dialog = new TimePickerDialog(activity,
                    (sender, args) => tcs.TrySetResult(initial.Date.AddHours(args.HourOfDay).AddMinutes(args.Minute)),
                    initial.Hour, initial.Minute, is24Hour);
                // Dismissing also follows a chosen time; by then the task is already set, so this
                // null changes nothing.
                dialog.SetOnDismissListener(new DismissListener(() => tcs.TrySetResult(null)));
                dialog.Show();
            });

            return tcs.Task;
        }

        /// <summary>
        /// The date first, then the time of day on it; null when either is cancelled.
        /// </summary>
        public async Task<DateTime?> GetDateAndTime(DatePickerConfig dateConfig)
        {
            var date = await GetDate(dateConfig);
            if (date == null)
            {
                return null;
            }

            // The picked day keeps the first config's time of day: initial 14:30 and picked day D
            // start the time picker at D 14:30.
            return await GetTime(new DatePickerConfig { InitialDate = date.Value.Date + dateConfig.InitialDate.TimeOfDay });
        }

        /// <summary>
        /// Wraps an Action as the Java listener object that the dialog takes.
        /// </summary>
        private class DismissListener : Java.Lang.Object, Android.Content.IDialogInterfaceOnDismissListener
        {
            private readonly Action _action;

            public DismissListener(Action action)
            {
                _action = action;
            }

            public void OnDismiss(Android.Content.IDialogInterface dialog) => _action();
        }
    }
}
