/*
 * Pairs the order, typed as the IOrder interface, with a PayId and the UrlToPsp string.
 */
using Ralranor.App.Module.Ticketing.Contracts.Orders;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment.CompleteShoppingCart
{
    public class StartPayOrderTicketingResponse
    {
        public IOrder Order { get; set; }
        public string PayId { get; set; }
        public string UrlToPsp { get; set; }        
    }
}
