using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    /// <summary>
    /// A blocked span from NotAllowedFrom to NotAllowedTo, plus blocked weekdays.
    /// </summary>
    public class PurchaseInAdvanceRestrictions
    {
        public PurchaseInAdvanceRestrictions()
        {
        }

        /// <summary>
        /// The advance purchase windows (in seconds) of the outbound and the return validity; no
        /// weekday is blocked.
        /// </summary>
        public PurchaseInAdvanceRestrictions(int purchaseInAdvanceTimeWindow, int returnPurchaseInAdvanceTimeWindow)
        {
            PurchaseInAdvanceTimeWindow = purchaseInAdvanceTimeWindow;
            ReturnPurchaseInAdvanceTimeWindow = returnPurchaseInAdvanceTimeWindow;
            NotAllowedWeekDays = new List<DayOfWeek>();
        }

        public int PurchaseInAdvanceTimeWindow { get; }
        public int ReturnPurchaseInAdvanceTimeWindow { get; }
        public DateTime NotAllowedFrom { get; set; }
        public DateTime NotAllowedTo { get; set; }
        public List<DayOfWeek> NotAllowedWeekDays { get; set; }
    }
}
