/*
 * Holds the data of a finished trip: trip and order ids, origin and destination stops, check-in
 * and check-out times as strings, and the price, price cap and refund. DoCopy sets every property
 * except DetailedPricing, which stays null until something assigns it through its setter. The two
 * stops are stored as the references passed in.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboCheckOutData
    {
        public string TripId { get; set; }

        public long TicketOrderId { get; set; }

        public CiboStop Origin { get; set; }

        public CiboStop Destination { get; set; }

        public string CheckInTime { get; set; }

        public string CheckOutTime { get; set; }

        public double Price { get; set; }

        public double PriceCap { get; set; }

        public double Refund { get; set; }

        public CiboTicketPricing DetailedPricing { get; set; }

        internal CiboCheckOutData() { }

        public static CiboCheckOutData DoCopy(string tripId, long ticketOrderId,
            CiboStop origin, CiboStop destination,
            string checkInTime, string checkOutTime,
            double price, double priceCap, double refund)
        {
            return new CiboCheckOutData()
            {
                TripId = tripId,
                TicketOrderId = ticketOrderId,
                Origin = origin,
                Destination = destination,
                CheckInTime = checkInTime,
                CheckOutTime = checkOutTime,
                Price = price,
                PriceCap = priceCap,
                Refund = refund
            };
        }
    }
}
