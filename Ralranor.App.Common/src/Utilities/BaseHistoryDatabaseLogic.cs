/*
 * Keeps a most-recent-first history of items in a key-value database under one key, converting
 * between the app item type and a stored model through three abstract mappings that a subclass
 * supplies. Every public call first loads the whole list through GetDataBaseSavedItems, changes it
 * in memory, and, when it changes something, writes the whole list back under the same key.
 * AddItem puts a new or repeated item at the front and can cap the length. DeleteItem removes the
 * first entry that matches.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public abstract class BaseHistoryDatabaseLogic<TItem, TItemObsoleteDataBaseModel, TItemDataBaseModel> 
                where TItemObsoleteDataBaseModel : class, new()
                where TItemDataBaseModel : class, IKeyValueDatabaseEntry, new()
    {
        /// <summary>
        /// The database and key are shared by all three public operations, so each call reads and
        /// rewrites the same stored list.
        /// </summary>
        private readonly IKeyValueDatabase _keyValueDb;
        private readonly string _databaseKey;
        private readonly int _maxSavedEntriesNumber;
        /// <summary>
        /// When false, AddItem never trims, so the list can grow without limit.
        /// </summary>
        private readonly bool _hasMaxEntryNumber;

        public abstract TItemDataBaseModel CreateDatabaseModel(TItem item);
        public abstract TItem CreateModelFromDataBaseModel(TItemDataBaseModel databaseModel);
        public abstract TItemDataBaseModel CreateDataBaseModelFromObsoleteDataBaseModel(TItemObsoleteDataBaseModel databaseModel);

        /// <summary>
        /// By default the history holds at most 15 entries.
        /// </summary>
        protected BaseHistoryDatabaseLogic(IKeyValueDatabase keyValueDb, string databaseKey, int maxSavedEntriesNumber = 15, bool hasMaxEntryNumber = true)
        {
            _keyValueDb = keyValueDb;
            _databaseKey = databaseKey;
            _maxSavedEntriesNumber = maxSavedEntriesNumber;
            _hasMaxEntryNumber = hasMaxEntryNumber;
        }

        /// <summary>
        /// A null item or a null check returns the current list unchanged and writes nothing. The
        /// check is given the full stored list and should return the matching stored entry, or null
        /// if there is none.
        /// </summary>
        public async Task<List<TItem>> AddItem(TItem item, Func<List<TItemDataBaseModel>, TItemDataBaseModel?>? itemAlreadySavedCheck)
        {
            var savedItems = await GetDataBaseSavedItems();
            if (item == null || itemAlreadySavedCheck == null)
            {
                return savedItems.Select(CreateModelFromDataBaseModel).ToList();
            }

            var entryAlreadySaved = itemAlreadySavedCheck(savedItems);
            if (entryAlreadySaved == null)
            {
                var newEntry = CreateDatabaseModel(item);
                savedItems.Insert(0, newEntry);

                // Example with the default cap of 15: a 16th entry inserted at index 0 makes Count
                // 16, and RemoveAt(15) drops the oldest entry, now last. Only one entry is removed
                // per call.
                if (savedItems.Count > _maxSavedEntriesNumber && _hasMaxEntryNumber)
                    savedItems.RemoveAt(_maxSavedEntriesNumber);
            }
            else
            {
                // If the check returns an element of the passed list, Remove finds it, so the
                // entry moves to the front instead of appearing twice.
                savedItems.Remove(entryAlreadySaved);
                savedItems.Insert(0, entryAlreadySaved);
            }

            // The bool that SetValuesAsync returns is ignored here. The caller gets the mapped
            // list even if saving fails.
            await _keyValueDb.SetValuesAsync(_databaseKey, savedItems);
            return savedItems.Select(CreateModelFromDataBaseModel).ToList();
        }

        public async Task<List<TItem>> GetSavedItems()
        {
            var savedItems = await GetDataBaseSavedItems();

            return savedItems.Select(CreateModelFromDataBaseModel).ToList();
        }

        /// <summary>
        /// Returns true only when a match was found, removed and saved. Nothing is written when no
        /// entry matches.
        /// </summary>
        public async Task<bool> DeleteItem(Func<TItemDataBaseModel, bool> predicate)
        {
            var savedItems = await GetDataBaseSavedItems();
            var entryToDelete = savedItems.FirstOrDefault(predicate);
            if (entryToDelete != null)
            {
                var deleteResult = savedItems.Remove(entryToDelete);
                if (deleteResult)
                {
                    var saveResult = await _keyValueDb.SetValuesAsync(_databaseKey, savedItems);
                    deleteResult = saveResult;
                }
                return deleteResult;
            }

            return false;
        }

        /// <summary>
        /// Entries in the obsolete format take priority and are converted. Otherwise current-format
        /// entries are read, and if neither exists the result is an empty list.
        /// </summary>
        private async Task<List<TItemDataBaseModel>> GetDataBaseSavedItems()
        {
            // convert old to new here due to compatability reasons to old migrated app
            var savedObsoleteItems = await _keyValueDb.GetObsoleteValuesAsync<TItemObsoleteDataBaseModel>(_databaseKey);
            // An empty obsolete list still converts to a non-null empty list, so the
            // current-format values are then not read.
            var convertedSavedItems = savedObsoleteItems?.Select(item => CreateDataBaseModelFromObsoleteDataBaseModel(item)).ToList();
            var savedItems = convertedSavedItems
                             ?? await _keyValueDb.GetValuesAsync<TItemDataBaseModel>(_databaseKey)
                             ?? new List<TItemDataBaseModel>();
            return savedItems;
        }
    }
}
