using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.BundleTicket
{
    /// <summary>
    /// Bundle ticket database entry.
    /// </summary>
    public class BundleTicketDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Gets the sale date.
        /// </summary>
        /// <value>The sale date.</value>
        public DateTime SaleDate { get; set; }

        /// <summary>
        /// Gets the entitlements request model.
        /// </summary>
        /// <value>The entitlements request model.</value>
        public BundleTicketCreateEntitlementRequestDatabaseEntry EntitlementsRequestModel { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        public string User { get; set; }

        /// <summary>
        /// Gets the product item.
        /// </summary>
        /// <value>The product item.</value>
        public ProductItemDatabaseEntry ProductItem { get; set; }

        /// <summary>
        /// Gets the date added.
        /// </summary>
        /// <value>The date added.</value>
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// Converts to bundleticket.
        /// </summary>
        /// <returns>The bundle ticket.</returns>
        /// <param name="coreApp">Core app.</param>
        public SpecialTickets.BundleTicket ToBundleTicket(ICoreApp coreApp)
        {
            // EntitlementsRequestModel and ProductItem stay null on load when they were saved
            // as null. coreApp is only passed on for rebuilding the product item.
            return new SpecialTickets.BundleTicket
            {
                DateAdded = DateAdded,
                EntitlementsRequestModel = EntitlementsRequestModel?.ToCreateEntitlementRequest(),
                Id = Id,
                ProductItem = ProductItem?.ToProductItem(coreApp),
                SaleDate = SaleDate,
                User = User
            };
        }

        /// <summary>
        /// Froms the bundleticket.
        /// </summary>
        /// <returns>The bundleticket.</returns>
        /// <param name="bundleTicket">Bundle ticket.</param>
        public static BundleTicketDatabaseEntry FromBundleTicket(SpecialTickets.BundleTicket bundleTicket)
        {
            // A null bundle ticket gives a null entry.
            if (bundleTicket == null){return null;}

            // Id, SaleDate and DateAdded are copied unchanged, so the identity and timestamps of a
            // ticket survive a save and reload.
            return new BundleTicketDatabaseEntry
            {
                DateAdded = bundleTicket.DateAdded,
                EntitlementsRequestModel = BundleTicketCreateEntitlementRequestDatabaseEntry.FromCreateEntitlementRequest(bundleTicket.EntitlementsRequestModel),
                Id = bundleTicket.Id,
                ProductItem = ProductItemDatabaseEntry.FromProductItem(bundleTicket.ProductItem),
                SaleDate = bundleTicket.SaleDate,
                User = bundleTicket.User
            };
        }
    }
}
