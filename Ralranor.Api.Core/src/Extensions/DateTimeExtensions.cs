using System;
using System.Collections.Generic;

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

        /// <summary>
        /// The first days of the months that start between minDate and maxDate, both included, at
        /// midnight: from 15 Jan to 10 Apr these are 1 Feb, 1 Mar and 1 Apr.
        /// </summary>
        public static List<DateTime> ListOfAvailableMonths(this DateTime minDate, DateTime maxDate)
        {
            var months = new List<DateTime>();
            var month = new DateTime(minDate.Year, minDate.Month, 1);
            if (month < minDate.Date)
            {
                month = month.AddMonths(1);
            }

            for (; month <= maxDate; month = month.AddMonths(1))
            {
                months.Add(month);
            }

            return months;
        }

        /// <summary>
        /// The ISO 8601 week of the year (weeks start on Monday; week 1 holds the year's first Thursday).
        /// </summary>
        public static int GetIso8601WeekOfYear(this DateTime date)
        {
            return System.Globalization.ISOWeek.GetWeekOfYear(date);
        }
    }
}
