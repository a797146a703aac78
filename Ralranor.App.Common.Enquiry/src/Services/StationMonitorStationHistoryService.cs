/*
 * Keeps a capped history of station monitor selections in a key-value database under a fixed key,
 * building on BaseHistoryDatabaseLogic. Adding, loading and deleting forward to AddItem,
 * GetSavedItems and DeleteItem, and both add and delete identify an entry through SingleItemCheck.
 * The overrides convert between StationMonitorModel, StationMonitorModelDatabaseEntry and the
 * obsolete StationMonitorHistoryDatabaseModel, which is turned into a StationMonitorModel before
 * being re-encoded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Utilities;
using Ralranor.TravelEnquiry.TypeConverter;

namespace Ralranor.App.Common.Enquiry.Services
{
    public class StationMonitorStationHistoryService :
        BaseHistoryDatabaseLogic<StationMonitorModel, StationMonitorHistoryDatabaseModel,
            StationMonitorModelDatabaseEntry>,
        IStationMonitorStationHistoryService
    {
        private const string StationMonitorStationHistoryDbKey = "TravelEnquiryStationMonitorStationHistoryDbKey";

        /// <summary>
        /// The history limit defaults to 15 entries.
        /// </summary>
        public StationMonitorStationHistoryService(IKeyValueDatabase keyValueDb, int maxSavedHistoryEntries = 15)
            : base(keyValueDb, StationMonitorStationHistoryDbKey, maxSavedHistoryEntries, true)
        {
        }

        public async Task<List<StationMonitorModel>> AddToHistoryAsync(
            StationMonitorModel connectionHistoryEntryToSave)
        {
            // The lookup returns the first stored entry for the same station, or null when the
            // station is not yet stored.
            var result = await AddItem(connectionHistoryEntryToSave,
                list => list.FirstOrDefault(point => SingleItemCheck(point, connectionHistoryEntryToSave)));
            return result;
        }

        public async Task<List<StationMonitorModel>> LoadHistoryAsync()
        {
            return await GetSavedItems();
        }

        public async Task<bool> DeleteHistoryEntry(StationMonitorModel locationToDelete)
        {
            return await DeleteItem(model => SingleItemCheck(model, locationToDelete));
        }

        public override StationMonitorModelDatabaseEntry CreateDatabaseModel(StationMonitorModel item)
        {
            return StationMonitorModelDatabaseEntry.FromStationMonitorModel(item);
        }

        public override StationMonitorModel CreateModelFromDataBaseModel(
            StationMonitorModelDatabaseEntry databaseModel)
        {
            return databaseModel.ToStationMonitorModel();
        }

        /// <summary>
        /// Two entries count as the same item when their station Ids are equal; every other field
        /// of the model is ignored, so any entry for a station already stored matches it.
        /// </summary>
        private static bool SingleItemCheck(StationMonitorModelDatabaseEntry savedItem, StationMonitorModel itemToCompare)
        {
            return savedItem.Station.Id.IsEqualTo(itemToCompare.Station.Id);
        }

        public override StationMonitorModelDatabaseEntry CreateDataBaseModelFromObsoleteDataBaseModel(
            StationMonitorHistoryDatabaseModel databaseModel)
        {
            return StationMonitorModelDatabaseEntry.FromStationMonitorModel(
                StationMonitorHistoryDatabaseModel.GetStationModelHistoryModel(databaseModel));
        }
    }
}
