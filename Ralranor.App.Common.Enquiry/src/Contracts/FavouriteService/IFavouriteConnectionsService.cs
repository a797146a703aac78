using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    /// <summary>
    /// Favourite connections.
    /// </summary>
    public interface IFavouriteConnectionsService
        : IFavouriteService<TravelEnquirySavedConnectionModel, FavouriteConnection, FavouriteConnectionDatabaseEntry>
    {
    }
}
