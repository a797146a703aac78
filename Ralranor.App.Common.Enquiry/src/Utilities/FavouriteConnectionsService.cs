/*
 * Keeps favourite connections in the key-value database under the key "FavouriteConnections" by
 * filling in the hooks of BaseFavouriteService. It converts both a stored favourite and a freshly
 * saved connection into a database entry, filters out entries without a connection, and decides
 * when a connection already counts as a favourite.
 */
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.TypeConverter;

namespace Ralranor.App.Common.Enquiry.Utilities
{
    public class FavouriteConnectionsService
        : BaseFavouriteService<TravelEnquirySavedConnectionModel, FavouriteConnection, FavouriteConnectionDatabaseEntry>,
            IFavouriteConnectionsService
    {
        public FavouriteConnectionsService(IKeyValueDatabase keyValueDatabase) : base(keyValueDatabase)
        {
        }

        public override string DbKey => "FavouriteConnections";

        /// <summary>
        /// Keeps the favourite's existing Id, so the stored entry stays tied to the same favourite.
        /// </summary>
        public override FavouriteConnectionDatabaseEntry CreateDatabaseInstance(FavouriteConnection item)
        {
            return new FavouriteConnectionDatabaseEntry
            {
                Id = item.Id,
                Connection = TravelEnquiryConnectionDatabaseEntry.FromConnectionModel(item.Connection)
            };
        }

        /// <summary>
        /// A connection being added for the first time gets a new random Guid as its Id.
        /// </summary>
        public override FavouriteConnectionDatabaseEntry CreateDatabaseInstance(TravelEnquirySavedConnectionModel item)
        {
            return new FavouriteConnectionDatabaseEntry
            {
                Id = System.Guid.NewGuid(),
                Connection = TravelEnquiryConnectionDatabaseEntry.FromConnectionModel(item)
            };
        }

        /// <summary>
        /// Entries that are null, or that hold no connection, are left out of the favourites.
        /// </summary>
        public override bool GetFavouriteItemsPredicate(FavouriteConnectionDatabaseEntry item)
        {
            return item?.Connection != null;
        }

        /// <summary>
        /// Two connections match when their start and destination Ids are equal and they have the
        /// same number of via stops, each stored via Id also appearing among the candidate's vias.
        /// Order is ignored, so stored vias [A, B] match [B, A]. A null candidate or entry never
        /// matches.
        /// </summary>
        public override bool IsAlreadyFavouritePredicate(TravelEnquirySavedConnectionModel itemToCheck, FavouriteConnectionDatabaseEntry itemCurrentIteration)
        {
            return itemToCheck != null && itemCurrentIteration != null &&
                   itemCurrentIteration.Connection.From.Id.IsEqualTo(itemToCheck.From.Id) &&
                   itemCurrentIteration.Connection.To.Id.IsEqualTo(itemToCheck.To.Id) &&
                   itemCurrentIteration.Connection.ViaList.Count == itemToCheck.ViaList.Count &&
                   itemCurrentIteration.Connection.ViaList.All(v => itemToCheck.ViaList.FirstOrDefault(vCompare => vCompare.Id.IsEqualTo(v.Id)) != null);
        }
    }
}
