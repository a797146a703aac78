using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Manages stored bundle tickets and the entitlements attached to them.
    /// </summary>
    public interface IBundleTicketService
    {
        /// <summary>
        /// Updates the entitlements of the given product item and reports one of the
        /// EntitlementsUpdateError outcomes.
        /// </summary>
        Task<EntitlementsUpdateResult> UpdateEntitlementsAsync(ProductItem productItem);

        /// <summary>
        /// Recomputes a bundle ticket product item against the stored bundle tickets.
        /// </summary>
        ProductItem ReEvaluateBundleTicket(ProductItem productItem);

        /// <summary>
        /// When addToExisting is false the stored list is replaced, otherwise the orders are
        /// appended.
        /// </summary>
        Task UpdateBundleTicketsAsync(IEnumerable<Order> bundleTicketOrders, bool addToExisting);

        /// <summary>
        /// Get a list of all stored BundleTickets
        /// Creates a copy of all entitlements with unique registration ids and gender, because the entitlements list will be consumed by the Web API. 
        /// By default, the Web API will return an error when validating more than one entitlement with the same registration-id.
        /// </summary>
        /// <returns>List of all stored BundleTickets</returns>
        Task<List<Tuple<ProductGroupType, BundleTicket>>> GetBundleTicketsAsync();

        /// <summary>
        /// Synchronous variant of GetBundleTicketsAsync.
        /// </summary>
        List<Tuple<ProductGroupType, BundleTicket>> GetBundleTickets();

        /// <summary>
        /// Removes all stored bundle tickets.
        /// </summary>
        Task ClearBundleTicketsAsync();

        Task AddToBundleTicketsAsync(Order bundleTicketOrder);

        /// <summary>
        /// Checks the given list, not the store, for a match with the product item.
        /// </summary>
        bool CheckIfBundleTicketExist(List<Tuple<ProductGroupType, BundleTicket>> bundleTickets, ProductItem productItem);
    }
}
