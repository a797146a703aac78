using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Keeps recently bought tickets for quick repurchase.
    /// </summary>
    public interface IRecentTicketService
    {
        /// <summary>
        /// Stores the configured product item as a recent ticket.
        /// </summary>
        Task AddToRecentTicketsAsync(ProductItem productItem);

        /// <summary>
        /// Get a list of all stored recent tickets
        /// </summary>
        /// <returns>List of all stored recent tickets</returns>
        Task<IList<Tuple<ProductGroupType, RecentTicket>>> GetRecentTicketsAsync();

        /// <summary>
        /// Builds recent ticket entries from completed orders.
        /// </summary>
        Task CreateRecentTicketsFromOrder(IEnumerable<Order> orders);

        /// <summary>
        /// Synchronous variant of GetRecentTicketsAsync.
        /// </summary>
        IList<Tuple<ProductGroupType, RecentTicket>> GetRecentTickets();

        /// <summary>
        /// Removes all stored recent tickets.
        /// </summary>
        Task ClearRecentTicketsAsync();
    }
}
