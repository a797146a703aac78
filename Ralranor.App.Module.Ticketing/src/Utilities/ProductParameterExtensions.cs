/*
 * Rebuilds a nullable date with its smaller time fields cleared according to a validity unit. Null
 * stays null and UnitMinute returns the input as it is. Each rebuilt value has
 * DateTimeKind.Unspecified and no fractional seconds.
 */
using System;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Module.Ticketing.Contracts.Products;
namespace Ralranor.App.Module.Ticketing.Utilities
{
    public static class ProductParameterExtensions
    {
        public static DateTime? TrimDate(this DateTime? date, TimeValidityUnit validityUnit)
        {
            if (date.HasValue)
            {
                switch (validityUnit)
                {
                    case TimeValidityUnit.UnitMinute:
                        return date;
                    case TimeValidityUnit.UnitHour:
                        var minuteCleanedDate = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, date.Value.Hour, date.Value.Minute, 0);
                        return minuteCleanedDate;
                    // For example, 14:37:12 on any day becomes 00:00:00 of that same day.
                    case TimeValidityUnit.UnitDay:
                        var hourCleanedDate = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 0, 0, 0);
                        return hourCleanedDate;
                    case TimeValidityUnit.UnitWeek:
                        // The week start comes from StartOfCurrentWeek with Monday as the first
                        // day; its time part is then cleared here.
                        var startDateOfCurrentWeek = date.Value.StartOfCurrentWeek(DayOfWeek.Monday);
                        var weekCleanedDate = new DateTime(startDateOfCurrentWeek.Year, startDateOfCurrentWeek.Month, startDateOfCurrentWeek.Day, 0, 0, 0);
                        return weekCleanedDate;
                    case TimeValidityUnit.UnitMonth:
                        // Any day of a month becomes the first of that month at midnight.
                        var monthCleanedDate = new DateTime(date.Value.Year, date.Value.Month, 1, 0, 0, 0);
                        return monthCleanedDate;
                    // Units not listed throw ArgumentOutOfRangeException instead of returning a
                    // value.
                    default:
                        throw new ArgumentOutOfRangeException($"TimeValidityUnitType: {validityUnit} unbekannt");
                }
            }

            return null;
        }
    }
}
