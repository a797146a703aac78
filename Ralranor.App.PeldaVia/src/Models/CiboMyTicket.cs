/*
 * Describes one of the user's tickets: its id, origin and destination with departure and arrival
 * as strings, price, refund, detailed pricing, trip id, order status and the counts of adults,
 * children and bikes. DoCopy takes all thirteen values by position. Four adjacent strings, two
 * doubles and four trailing ints share types, so a swapped argument still compiles.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboMyTicket
    {
        public long Id { get; set; }

        public string Origin { get; set; }

        public string Departure { get; set; }

        public string Destination { get; set; }

        public string Arrival { get; set; }

        public double Price { get; set; }

        public double Refund { get; set; }

        public CiboTicketPricing Pricing { get; set; }

        public string TripId { get; set; }

        public int OrderStatus { get; set; }

        public int NumAdults { get; set; }

        public int NumChildren { get; set; }

        public int NumBikes { get; set; }

        internal CiboMyTicket() { }

        public static CiboMyTicket DoCopy(long id, string origin, string departure, string destination, string arrival, 
            double price, double refund, CiboTicketPricing pricing, string tripId, int orderStatus,
            int numAdults, int numChildren, int numBikes)
        {
            return new CiboMyTicket()
            {
                Id = id,
                Origin = origin,
                Departure = departure,
                Destination = destination,
                Arrival = arrival,
                Price = price,
                Refund = refund,
                Pricing = pricing,
                TripId = tripId,
                OrderStatus = orderStatus,
                NumAdults = numAdults,
                NumChildren = numChildren,
                NumBikes = numBikes
            };
        }
    }
}
