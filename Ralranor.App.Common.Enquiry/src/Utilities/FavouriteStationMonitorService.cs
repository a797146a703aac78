/*
 * Keeps favourite station monitors in the key-value database under "FavouriteStationMonitors"
 * through the same BaseFavouriteService hooks used for connections. It converts favourites and new
 * monitors into database entries, skips entries without a monitor, and treats two monitors as the
 * same favourite when their station Ids match.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.TypeConverter;

namespace Ralranor.App.Common.Enquiry.Utilities
{
    public class FavouriteStationMonitorService
        : BaseFavouriteService<StationMonitorModel, FavouriteStationMonitor, FavouriteStationMonitorDatabaseEntry>,
            IFavouriteStationMonitorService
    {
        public FavouriteStationMonitorService(IKeyValueDatabase keyValueDatabase) : base(keyValueDatabase)
        {
        }

        public override string DbKey => "FavouriteStationMonitors";

        /// <summary>
        /// Keeps the favourite's existing Id when it is written back.
        /// </summary>
        public override FavouriteStationMonitorDatabaseEntry CreateDatabaseInstance(FavouriteStationMonitor item)
        {
            return new FavouriteStationMonitorDatabaseEntry
            {
                Id = item.Id,
                StationMonitor = StationMonitorModelDatabaseEntry.FromStationMonitorModel(item.StationMonitor)
            };
        }

        /// <summary>
        /// A newly added monitor gets a fresh Guid as its Id.
        /// </summary>
        public override FavouriteStationMonitorDatabaseEntry CreateDatabaseInstance(StationMonitorModel item)
        {
            return new FavouriteStationMonitorDatabaseEntry
            {
                Id = System.Guid.NewGuid(),
                StationMonitor = StationMonitorModelDatabaseEntry.FromStationMonitorModel(item)
            };
        }

        /// <summary>
        /// Null entries and entries without a station monitor are filtered out.
        /// </summary>
        public override bool GetFavouriteItemsPredicate(FavouriteStationMonitorDatabaseEntry item)
        {
            return item?.StationMonitor != null;
        }

        public override bool IsAlreadyFavouritePredicate(StationMonitorModel itemToCheck, FavouriteStationMonitorDatabaseEntry itemCurrentIteration)
        {
            // Only the station Id is compared, so any other monitor data plays no part in the
            // duplicate check.
            return itemCurrentIteration.StationMonitor.Station.Id.IsEqualTo(itemToCheck.Station.Id);
        }
    }
}
