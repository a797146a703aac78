/*
 * Keeps a capped history of searched connections in a key-value database under a fixed key, on top
 * of BaseHistoryDatabaseLogic. Add, load and delete forward to AddItem, GetSavedItems and
 * DeleteItem, and add and delete find an existing entry with SingleItemCheck, which compares From,
 * To and via stops. The overrides map between TravelEnquirySavedConnectionModel,
 * TravelEnquiryConnectionDatabaseEntry and the obsolete
 * TravelEnquiryConnectionHistoryDatabaseModel.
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
    public class TravelEnquiryConnectionHistoryService :
        BaseHistoryDatabaseLogic<TravelEnquirySavedConnectionModel, TravelEnquiryConnectionHistoryDatabaseModel,
            TravelEnquiryConnectionDatabaseEntry>,
        ITravelEnquiryConnectionHistoryService
    {
        private const string TravelEnquiryHistoryDbKey = "TravelEnquiryConnectionHistoryDbKey";

        /// <summary>
        /// The history limit defaults to 15 entries.
        /// </summary>
        public TravelEnquiryConnectionHistoryService(IKeyValueDatabase keyValueDb, int maxSavedHistoryEntries = 15)
            : base(keyValueDb, TravelEnquiryHistoryDbKey, maxSavedHistoryEntries, true)
        {
        }

        public async Task<List<TravelEnquirySavedConnectionModel>> AddToHistoryAsync(
            TravelEnquirySavedConnectionModel connectionHistoryEntryToSave)
        {
            // The lookup returns the first stored connection that SingleItemCheck treats as the
            // same, or null when none is.
            var result = await AddItem(connectionHistoryEntryToSave,
                list => list.FirstOrDefault(point => SingleItemCheck(point, connectionHistoryEntryToSave)));
            return result;
        }

        public async Task<List<TravelEnquirySavedConnectionModel>> LoadHistoryAsync()
        {
            return await GetSavedItems();
        }

        public async Task<bool> DeleteHistoryEntry(TravelEnquirySavedConnectionModel locationToDelete)
        {
            return await DeleteItem(model => SingleItemCheck(model, locationToDelete));
        }

        public override TravelEnquiryConnectionDatabaseEntry CreateDatabaseModel(TravelEnquirySavedConnectionModel item)
        {
            return TravelEnquiryConnectionDatabaseEntry.FromConnectionModel(item);
        }

        public override TravelEnquirySavedConnectionModel
            CreateModelFromDataBaseModel(TravelEnquiryConnectionDatabaseEntry databaseModel)
        {
            return databaseModel.ToConnectionModel();
        }

        /// <summary>
        /// Matches when From and To Ids are equal, the via lists have the same length and each
        /// saved via Id occurs somewhere in the other list, so order is ignored. Example: saved
        /// vias [A, B] match [B, A], but [A] does not match [A, B] because the counts differ.
        /// </summary>
        private bool SingleItemCheck(TravelEnquiryConnectionDatabaseEntry savedItem,
            TravelEnquirySavedConnectionModel itemToCompare)
        {
            return savedItem.From.Id.IsEqualTo(itemToCompare.From.Id) && savedItem.To.Id.IsEqualTo(itemToCompare.To.Id) &&
                   savedItem.ViaList.Count == itemToCompare.ViaList.Count &&
                   savedItem.ViaList.All(v => itemToCompare.ViaList.FirstOrDefault(vCompare => vCompare.Id.IsEqualTo(v.Id)) != null);
        }

        public override TravelEnquiryConnectionDatabaseEntry CreateDataBaseModelFromObsoleteDataBaseModel(
            TravelEnquiryConnectionHistoryDatabaseModel databaseModel)
        {
            // The obsolete record is first turned into a connection model and then re-encoded as
            // the current entry type.
            return TravelEnquiryConnectionDatabaseEntry.FromConnectionModel(
                TravelEnquiryConnectionHistoryDatabaseModel.GetTravelEnquiryHistoryModel(databaseModel));
        }
    }
}
