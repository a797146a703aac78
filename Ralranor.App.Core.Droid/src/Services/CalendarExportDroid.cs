/*
 * Opens the device calendar's new-event screen, prefilled with an entry's title, location and
 * description. Nothing is saved unless the user confirms it there.
 */
using Android.Content;
using Android.Provider;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Hands a calendar entry to the device's calendar app, which lets the user save it.
    /// </summary>
    public class CalendarExportDroid : ICalendarExport
    {
        private readonly ICoreApp _coreApp;

        public CalendarExportDroid(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public void Export(CalendarInfo calendarInfo)
        {
            var activity = TopActivity.Of(_coreApp);
            // Without an activity to start from, or without an entry, the call does nothing.
            if (activity == null || calendarInfo == null)
            {
                return;
            }

            // An insert action on the events content URI asks the calendar app for its new-event
            // screen. The extras named after the event columns fill its fields.
            var intent = new Intent(Intent.ActionInsert);
            intent.SetData(CalendarContract.Events.ContentUri);
            intent.PutExtra(CalendarContract.EventsColumns.Title, calendarInfo.Title);
            intent.PutExtra(CalendarContract.EventsColumns.EventLocation, calendarInfo.Location);
            intent.PutExtra(CalendarContract.EventsColumns.Description, calendarInfo.Description);
            activity.StartActivity(intent);
        }
    }
}
