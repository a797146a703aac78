using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    /// <summary>
    /// A blocked span from NotAllowedFrom to NotAllowedTo, plus blocked weekdays.
    /// </summary>
    public class PurchaseInAdvanceRestrictions
    {
        public DateTime NotAllowedFrom { get; set; }
        public DateTime NotAllowedTo { get; set; }
        public List<DayOfWeek> NotAllowedWeekDays { get; set; }
    }
}
