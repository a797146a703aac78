using Ralranor.App.Module.VasWebApi.Models.Shop;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Desired configuration of the VAS order
    /// </summary>
    /// <remarks>
    /// Used for launching orders of external products / tickets not paid via PSP 
    /// and payment by Fiskaly terminal
    /// </remarks>
    public class ReplaceOrderRequestModel
    {
        /// <summary>
        /// Describes the aggregated information of a sale
        /// </summary>
        public IEnumerable<Sale> Sales { get; set; }

        /// <summary>
        /// The number of products in the order
        /// </summary>
        public int? NumberOfProducts { get; set; }

        /// <summary>
        /// The total amount (in currency cents) of the order
        /// </summary>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// Online ticket data sent along with the replacement order.
        /// </summary>
        public OnlineTicketRequest OnlineTicket { get; set; }
    }
}
