/*
 * Describes a blocked sales window from NotAllowedFrom to NotAllowedTo, with blocked weekdays and
 * a ValidBegin moment that defaults to the start of the next day.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class PreSellingRules
    {
        public PreSellingRules(DateTime notAllowedFrom, DateTime notAllowedTo, DateTime? validBegin, List<DayOfWeek> notAllowedDaysOfWeekList)
        {
            NotAllowedFrom = notAllowedFrom;
            NotAllowedTo = notAllowedTo;
            // Without an explicit validBegin, 00:00 on the day after notAllowedTo is used; for
            // example, a notAllowedTo at 14:30 gives ValidBegin at midnight the next day.
            ValidBegin = validBegin ?? (validBegin ?? new DateTime(notAllowedTo.AddDays(1).Year, notAllowedTo.AddDays(1).Month, notAllowedTo.AddDays(1).Day, 0, 0, 0));
            NotAllowedWeekDays = notAllowedDaysOfWeekList;
        }

        public DateTime NotAllowedFrom { get; }
        public DateTime NotAllowedTo { get;}
        public List<DayOfWeek> NotAllowedWeekDays { get; set; }
        public DateTime ValidBegin { get; }

        /// <summary>
        /// Whether the date lies in the blocked window, NotAllowedFrom to NotAllowedTo with both ends
        /// included.
        /// </summary>
        public bool IsDateInRuleTime(DateTime date)
        {
            // Full date-times are compared and NotAllowedWeekDays is not consulted, so a
            // NotAllowedTo at 00:00 excludes later times on that same day.
            return date >= NotAllowedFrom && date <= NotAllowedTo;
        }

        
    }
}
