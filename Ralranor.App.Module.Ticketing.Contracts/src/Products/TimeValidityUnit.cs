using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Zero means the validity has no time unit.
    /// </summary>
    public enum TimeValidityUnit
    {
        None = 0,

        [Obsolete(Constants.NotImplemented)]
        Minute = 1,

        /// <summary>
        /// Day and Week are the units in use; the others are marked not implemented.
        /// </summary>
        Day = 2,

        Week = 3,

        [Obsolete(Constants.NotImplemented)]
        Month = 4,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Hour = 5, UnitMinute = Minute, UnitHour = Hour, UnitDay = Day, UnitWeek = Week, UnitMonth = Month
    }
}
