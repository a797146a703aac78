/*
 * Groups rendered ticket images by order and sale: an order lists its sales, and each sale lists
 * its online tickets. Both constructors start their collection as an empty list, so a new object
 * can be enumerated until a caller assigns null.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OrderImageModel
    {
        public OrderImageModel()
        {
            Sales = new List<SaleImageModel>();
        }
        
        public long OrderNumber { get; set; }
        public IEnumerable<SaleImageModel> Sales { get; set; }
    }

    public class SaleImageModel
    {
        public SaleImageModel()
        {
            OnlineTickets = new List<OnlineTicketImageModel>();
        }
        
        public string SaleIdentifier { get; set; }
        public IEnumerable<OnlineTicketImageModel> OnlineTickets { get; set; }
    }
}
