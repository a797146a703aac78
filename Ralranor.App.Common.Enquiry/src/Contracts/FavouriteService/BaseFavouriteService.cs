using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    /// <summary>Contains base methods for handling favourite models in keyv values</summary>
    public abstract class BaseFavouriteService<
        TBaseModel,
        TFavouriteModelObsoleteDatabaseEntry,
        TFavouriteModelDatabaseEntry> : IFavouriteService<
            TBaseModel,
            TFavouriteModelObsoleteDatabaseEntry,
            TFavouriteModelDatabaseEntry>
        where TBaseModel : class
        where TFavouriteModelObsoleteDatabaseEntry : BaseFavouriteModel, new()
        where TFavouriteModelDatabaseEntry : BaseFavouriteModel, IKeyValueDatabaseEntry, new()

    {
        #region Abstract

        /// <summary>Will be used to set/get in keyvalue storage</summary>
        public abstract string DbKey { get; }

        /// <summary>Will return a new instance of the given type. Will be used when reading from db</summary>
        public abstract TFavouriteModelDatabaseEntry CreateDatabaseInstance(
            TFavouriteModelObsoleteDatabaseEntry item);

        /// <summary>Will return a new instance of the given type. Will be used when saving to db</summary>
        public abstract TFavouriteModelDatabaseEntry CreateDatabaseInstance(TBaseModel item);

        /// <summary>simple check to determine a given base model is already a favourite or not</summary>
        public abstract bool IsAlreadyFavouritePredicate(
            TBaseModel itemToCheck, TFavouriteModelDatabaseEntry itemCurrentIteration);

        /// <summary>returns a boolean which determines if the item should be returned as part of GetFavouriteItems</summary>
        public abstract bool GetFavouriteItemsPredicate(TFavouriteModelDatabaseEntry item);

        #endregion Abstract

        protected IKeyValueDatabase KeyValueDataBase { get; }

        public BaseFavouriteService(IKeyValueDatabase keyValueDatabase) =>
            KeyValueDataBase = keyValueDatabase;

        /// <summary>Adds a given model as a favourite</summary>
        /// <param name="item">model to add</param>
        public async Task<FavouriteServiceResult> AddToFavourite(TBaseModel item)
        {
            // A null item is reported as UnknownError without touching storage.
            if (item == null)
            {
                return FavouriteServiceResult.UnknownError;
            }

            var favouriteToAdd = CreateDatabaseInstance(item);

            // The loaded list is passed to the duplicate check so storage is read only once here.
            var savedFavourites = await GetFavouriteItems();

            if ((await CheckIfItemIsAlreadyFavourite(item, savedFavourites)).Item1)
            {
                return FavouriteServiceResult.AlreadyExists;
            }

            // New favourites go first, so the stored list runs newest first.
            savedFavourites.Insert(0, favouriteToAdd);

            // The whole list is written back in the current format. Entries read from the obsolete
            // format are saved in the new one, and entries that GetFavouriteItemsPredicate
            // filtered out are not written.
            var saveResult = await KeyValueDataBase
                .SetValuesAsync(DbKey, savedFavourites);

            return saveResult ?
                FavouriteServiceResult.Success :
                FavouriteServiceResult.UnknownError;
        }

        /// <summary>
        /// Returns the stored entry as well as the flag. Reads storage itself when no list is
        /// passed.
        /// </summary>
        public async Task<(bool, TFavouriteModelDatabaseEntry)> CheckIfItemIsAlreadyFavourite(
            TBaseModel item,
            List<TFavouriteModelDatabaseEntry> savedFavouritesList = null)
        {
            var savedFavouritesListToCheck = savedFavouritesList ??
                await GetFavouriteItems();

            var foundItem = savedFavouritesListToCheck
                .FirstOrDefault(i => IsAlreadyFavouritePredicate(item, i));

            return (foundItem != null, foundItem);
        }

        /// <summary>Deletes all favourite items</summary>
        public async Task<FavouriteServiceResult> DeleteAllFavouriteItems()
        {
            // Clears the key by writing null rather than an empty list.
            var saveResult = await KeyValueDataBase
                .SetValueAsync(DbKey, (TFavouriteModelDatabaseEntry)null);

            return saveResult ?
                FavouriteServiceResult.Success :
                FavouriteServiceResult.UnknownError;
        }

        /// <summary>deletes a favourite</summary>
        public async Task<FavouriteServiceResult> DeleteFavouriteItem(
            TFavouriteModelDatabaseEntry item)
        {
            var savedFavourites = await GetFavouriteItems();

            // Matches by Id, not by reference, so any instance carrying the stored Id will do. An
            // Id that is not stored gives UnknownError, and nothing is written.
            var foundFavItem = savedFavourites
                .FirstOrDefault(fav => fav.Id == item.Id);

            if (foundFavItem == null || !savedFavourites.Remove(foundFavItem))
            {
                return FavouriteServiceResult.UnknownError;
            }

            var saveResult = await KeyValueDataBase
                .SetValuesAsync(DbKey, savedFavourites);

            return saveResult ?
                FavouriteServiceResult.Success :
                FavouriteServiceResult.UnknownError;
        }

        /// <summary>Read the favourite items from database</summary>
        public async Task<List<TFavouriteModelDatabaseEntry>> GetFavouriteItems()
        {
            // Obsolete-format entries are read first and converted. When they exist, even as an
            // empty list, new-format values under the same key are not read.
            var obsoleteItems = (await KeyValueDataBase
                .GetObsoleteValuesAsync<TFavouriteModelObsoleteDatabaseEntry>(DbKey))
                ?.Select(CreateDatabaseInstance)
                ?.ToList();

            // Never null: with nothing stored in either format, the result is an empty list.
            var items = obsoleteItems ??
                (await KeyValueDataBase
                    .GetValuesAsync<TFavouriteModelDatabaseEntry>(DbKey) ??
                new List<TFavouriteModelDatabaseEntry>());

            return items
                .Where(GetFavouriteItemsPredicate)
                .ToList();
        }
    }
}
