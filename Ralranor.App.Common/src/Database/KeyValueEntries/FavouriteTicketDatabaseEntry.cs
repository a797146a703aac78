/*
 * Holds a favourite ticket as a key-value database record and converts it in both directions.
 * FromFavouriteTicket copies the Id, turns the product into a ProductItemDatabaseEntry and copies
 * the text and visibility pair for each of start, via, destination, tariff class and validity.
 * ToFavouriteTicket builds a ticket from the Id and the restored product and needs the app
 * instance for that product conversion.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Product;
using Ralranor.App.Common.SpecialTickets;

namespace Ralranor.App.Common.Database.KeyValueEntries
{
    public class FavouriteTicketDatabaseEntry : IKeyValueDatabaseEntry
    {
        public Guid Id { get; set; }

        public ProductItemDatabaseEntry ProductItem { get; set; }

        public VisibilityState StartVisibility { get; set; }

        public VisibilityState ViaVisibility { get; set; }

        public VisibilityState DestinationVisibility { get; set; }

        public VisibilityState TariffClassVisibility { get; set; }

        public VisibilityState ValidityVisibility { get; set; }

        public string StartText { get; set; }

        public string DestinationText { get; set; }

        public string ViaText { get; set; }

        public string TariffClassText { get; set; }

        public string ValidityText { get; set; }

        /// <summary>
        /// The app instance is passed on to the product conversion. A stored entry without a
        /// ProductItem yields a ticket whose product is null, because of the ?. operator, rather
        /// than throwing.
        /// </summary>
        public FavouriteTicket ToFavouriteTicket(ICoreApp coreApp)
        {
            return new FavouriteTicket
            {
                Id = Id,
                ProductItem = ProductItem?.ToProductItem(coreApp)
            };
        }

        public static FavouriteTicketDatabaseEntry FromFavouriteTicket(FavouriteTicket favouriteTicket)
        {
            // A null ticket maps to a null entry, so callers that store the result must handle
            // null. Every property of the ticket is read only after this check.
            if (favouriteTicket == null)
                return null;
            return new FavouriteTicketDatabaseEntry
            {
                Id = favouriteTicket.Id,
                ProductItem = ProductItemDatabaseEntry.FromProductItem(favouriteTicket.ProductItem),
                DestinationText = favouriteTicket.DestinationText,
                DestinationVisibility = favouriteTicket.DestinationVisibility,
                StartText = favouriteTicket.StartText,
                StartVisibility = favouriteTicket.StartVisibility,
                TariffClassText = favouriteTicket.TariffClassText,
                TariffClassVisibility = favouriteTicket.TariffClassVisibility,
                ValidityText = favouriteTicket.ValidityText,
                ValidityVisibility = favouriteTicket.ValidityVisibility,
                ViaText = favouriteTicket.ViaText,
                ViaVisibility = favouriteTicket.ViaVisibility
            };
        }
    }
}
