/*
 * Holds the earliest date history requests may reach; settable.
 */
using System;

namespace Ralranor.App.Common.Tickets.TicketHistory
{
    public class TicketHistoryServiceConfig
    {
        public DateTime MinimumRequestDate { get; set; } = new DateTime(2017, 1, 1);
    }
}
