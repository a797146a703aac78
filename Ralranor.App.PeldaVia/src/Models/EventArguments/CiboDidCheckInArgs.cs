/*
 * Read-only pair of check-in data and ticket for OnDidCheckInEvent handlers; the constructor
 * stores either argument unchecked, null included.
 */
using System;

namespace Ralranor.App.PeldaVia.Models.EventArguments
{
    public class CiboDidCheckInArgs : EventArgs
    {
        public CiboDidCheckInArgs(CiboCheckInData checkInData, CiboTicket ticket)
        {
            CheckInData = checkInData;
            Ticket = ticket;
        }

        public CiboCheckInData CheckInData { get; }

        public CiboTicket Ticket { get; }
    }
}
