using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    /// <summary>
    /// Favourite station monitors.
    /// </summary>
    public interface IFavouriteStationMonitorService
        : IFavouriteService<StationMonitorModel, FavouriteStationMonitor, FavouriteStationMonitorDatabaseEntry>
    {
    }
}
