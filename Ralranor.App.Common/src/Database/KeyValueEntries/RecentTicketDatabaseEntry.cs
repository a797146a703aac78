/*
 * Stores a recently used ticket, with its user and the time it was added, as a key-value database
 * record and converts it both ways. The product is nested as a ProductItemDatabaseEntry, and
 * restoring it needs the app instance.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Product;
using Ralranor.App.Common.SpecialTickets;

namespace Ralranor.App.Common.Database.KeyValueEntries
{
    public class RecentTicketDatabaseEntry : IKeyValueDatabaseEntry
    {
        public Guid Id { get; set; }

        public string User { get; set; }

        public ProductItemDatabaseEntry ProductItem { get; set; }

        public DateTime DateAdded { get; set; }

        public RecentTicket ToRecentTicket(ICoreApp coreApp)
        {
            // The Id goes through the RecentTicket constructor, while the other values are set by
            // the initializer.
            return new RecentTicket(Id)
            {
                DateAdded = DateAdded,
                ProductItem = ProductItem?.ToProductItem(coreApp),
                User = User
            };
        }

        public static RecentTicketDatabaseEntry FromRecentTicket(RecentTicket recentTicket)
        {
            // A null ticket gives a null entry.
            if (recentTicket == null)
                return null;

            return new RecentTicketDatabaseEntry
            {
                DateAdded = recentTicket.DateAdded,
                Id = recentTicket.Id,
                ProductItem = ProductItemDatabaseEntry.FromProductItem(recentTicket.ProductItem),
                User = recentTicket.User,
            };
        }
    }
}
