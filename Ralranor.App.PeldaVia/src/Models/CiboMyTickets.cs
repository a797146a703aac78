/*
 * Result types for the service lookups. Each derives from CiboResult, hands its error to the base
 * constructor and exposes its payload through a get-only property. The constructors check neither
 * argument, so a result can carry a payload, an error, both or neither.
 */
using System.Collections.Generic;

namespace Ralranor.App.PeldaVia.Models
{
    public class GetBestPriceResult : CiboResult
    {
        public GetBestPriceResult(List<CiboBestPriceResult> bestPriceResult, CiboError error)
            : base(error)
        {
            this.BestPriceResult = bestPriceResult;
        }

        public List<CiboBestPriceResult> BestPriceResult { get; }
    }

    public class GetMyTicketsResult : CiboResult
    {
        /// <summary>
        /// orderWindowId is optional and defaults to null, so OrderWindowId stays null unless a
        /// caller supplies it.
        /// </summary>
        public GetMyTicketsResult(List<CiboMyTicket> myTickets, CiboError error, long? orderWindowId = null) 
            : base(error)
        {
            MyTickets = myTickets;
            OrderWindowId = orderWindowId;
        }

        public List<CiboMyTicket> MyTickets { get; }

        public long? OrderWindowId { get; }
    }

    public class GetOrderWindowsResult : CiboResult
    {
        public GetOrderWindowsResult(
            List<CiboOrderWindow> orderWindows, CiboError error) : base(error)
        {
            this.OrderWindows = orderWindows;
        }

        public List<CiboOrderWindow> OrderWindows { get; }
    }

    public class GetTicketDetailsResult : CiboResult
    {
        public GetTicketDetailsResult(CiboMyTicket ticket, CiboError error)
            : base(error)
        {
            this.Ticket = ticket;
        }

        public CiboMyTicket Ticket { get; }
    }

    public class NearbyStopsResult : CiboResult
    {
        public NearbyStopsResult(
            IEnumerable<CiboStop> nearbyStops, CiboError error)
            : base(error)
        {
            this.NearbyStops = nearbyStops;
        }

        /// <summary>
        /// Typed as IEnumerable rather than List, so callers cannot add items through this property
        /// and should not assume Count or indexing.
        /// </summary>
        public IEnumerable<CiboStop> NearbyStops { get; }
    }
}
