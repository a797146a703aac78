/*
 * Key-value store record that adds one stored station monitor entry to the shared favourite fields
 * of BaseFavouriteModel.
 */
namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.Enquiry.Models;

    public class FavouriteStationMonitorDatabaseEntry : BaseFavouriteModel, IKeyValueDatabaseEntry
    {
        public StationMonitorModelDatabaseEntry StationMonitor { get; set; }
    }
}
