/*
 * Pairs an Order with UrlToPsp, a numeric order number and a pay id.
 */
namespace TicketingApiWrapper
{
    public class OrderWrapper
    {
        public Order Order { get; set; }
        public string UrlToPsp { get; set; }
        public long OrderNumber { get; set; }
        public string PayId { get; set; }
    }
}
