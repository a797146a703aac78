namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Exports entries to the calendar
    /// </summary>
    public interface ICalendarExport
    {
        /// <summary>
        /// Exports the given calendar info
        /// </summary>
        /// <param name="calendarInfo">Calendar info.</param>
        void Export(CalendarInfo calendarInfo);
    }
}
