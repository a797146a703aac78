using System;

namespace Ralranor.Api.Core.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The day the date's week starts on, the week beginning on startOfWeek; the time of day is kept.
        /// </summary>
        public static DateTime StartOfCurrentWeek(this DateTime date, DayOfWeek startOfWeek)
        {
            return date.AddDays(-(((int)date.DayOfWeek - (int)startOfWeek + 7) % 7));
        }
    }
}
