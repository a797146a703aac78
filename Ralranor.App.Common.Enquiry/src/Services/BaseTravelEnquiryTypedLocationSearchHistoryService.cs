/*
 * Keeps a capped history of typed location searches in a key-value database by plugging
 * TypedLocation conversions into BaseHistoryDatabaseLogic. The public add, load and delete methods
 * forward to the base class's AddItem, GetSavedItems and DeleteItem, and add and delete match
 * entries by Id. The three overrides map between TypedLocation, its current database entry and the
 * obsolete TravelEnquiryTypedLocationDatabaseModel. Subclasses supply only the database key.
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
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.TypeConverter;

namespace Ralranor.App.Common.Enquiry.Services
{
    public abstract class BaseTravelEnquiryTypedLocationSearchHistoryService :
        BaseHistoryDatabaseLogic<TypedLocation, TravelEnquiryTypedLocationDatabaseModel, TypedLocationDatabaseEntry>,
        ITravelEnquiryTypedLocationSearchHistoryService
    {
        /// <summary>
        /// maxSavedEntriesNumber defaults to 15 and is passed on to the base class together with
        /// the key.
        /// </summary>
        protected BaseTravelEnquiryTypedLocationSearchHistoryService(IKeyValueDatabase keyValueDb, string databaseKey,
            int maxSavedEntriesNumber = 15) : base(keyValueDb, databaseKey, maxSavedEntriesNumber, true)
        {
        }

        public async Task<List<TypedLocation>> AddLastSearchTermAsync(TypedLocation locationToSave)
        {
            // The lookup handed to AddItem returns the first stored entry whose Id equals the new
            // location's Id, or null when none does.
            return await AddItem(locationToSave, list => list.FirstOrDefault(point => point.Id.IsEqualTo(locationToSave.Id)));
        }

        public async Task<List<TypedLocation>> LoadLastSearchesAsync()
        {
            return await GetSavedItems();
        }

        public async Task<bool> DeleteSearchTerm(TypedLocation locationToDelete)
        {
            return await DeleteItem(model => model.Id.IsEqualTo(locationToDelete.Id));
        }

        public override TypedLocationDatabaseEntry CreateDatabaseModel(TypedLocation item)
        {
            return TypedLocationDatabaseEntry.FromTypedLocation(item);
        }

        public override TypedLocation CreateModelFromDataBaseModel(TypedLocationDatabaseEntry databaseModel)
        {
            return databaseModel.ToTypedLocation();
        }

        public override TypedLocationDatabaseEntry CreateDataBaseModelFromObsoleteDataBaseModel(
            TravelEnquiryTypedLocationDatabaseModel databaseModel)
        {
            // Old-format records are converted in two steps, first to a TypedLocation and then to
            // the current entry type.
            return TypedLocationDatabaseEntry.FromTypedLocation(
                TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(databaseModel));
        }
    }
}
