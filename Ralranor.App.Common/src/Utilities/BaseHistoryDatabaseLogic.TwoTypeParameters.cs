namespace Ralranor.App.Common.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Ralranor.App.Core.Contracts;

    /// <summary>
    ///     Base logic for keeping a history of items in the key-value database.
    /// </summary>
    /// <typeparam name="TItem">
    ///     The item type.
    /// </typeparam>
    /// <typeparam name="TItemDataBaseModel">
    ///     The database model type of an item.
    /// </typeparam>
    public abstract class BaseHistoryDatabaseLogic<TItem, TItemDataBaseModel>
        where TItemDataBaseModel : class, new()
    {
        /// <summary>
        ///     Defines the _keyValueDb.
        /// </summary>
        private readonly IKeyValueDatabase _keyValueDb;

        /// <summary>
        ///     Defines the _databaseKey.
        /// </summary>
        private readonly string _databaseKey;

        /// <summary>
        ///     Defines the _maxSavedEntriesNumber.
        /// </summary>
        private readonly int _maxSavedEntriesNumber;

        /// <summary>
        ///     Defines the _hasMaxEntryNumber.
        /// </summary>
        private readonly bool _hasMaxEntryNumber;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BaseHistoryDatabaseLogic{TItem, TItemDataBaseModel}" /> class.
        /// </summary>
        /// <param name="keyValueDb">
        ///     The keyValueDb.
        /// </param>
        /// <param name="databaseKey">
        ///     The databaseKey.
        /// </param>
        /// <param name="maxSavedEntriesNumber">
        ///     The maxSavedEntriesNumber.
        /// </param>
        /// <param name="hasMaxEntryNumber">
        ///     The hasMaxEntryNumber.
        /// </param>
        protected BaseHistoryDatabaseLogic(IKeyValueDatabase keyValueDb, string databaseKey, int maxSavedEntriesNumber = 15, bool hasMaxEntryNumber = true)
        {
            _keyValueDb = keyValueDb;
            _databaseKey = databaseKey;
            _maxSavedEntriesNumber = maxSavedEntriesNumber;
            _hasMaxEntryNumber = hasMaxEntryNumber;
        }

        /// <summary>
        ///     The CreateDatabaseModel.
        /// </summary>
        /// <param name="item">
        ///     The item.
        /// </param>
        /// <returns>
        ///     The <see cref="TItemDataBaseModel" />.
        /// </returns>
        public abstract TItemDataBaseModel CreateDatabaseModel(TItem item);

        /// <summary>
        ///     The CreateModelFromDataBaseModel.
        /// </summary>
        /// <param name="databaseModel">
        ///     The databaseModel.
        /// </param>
        /// <returns>
        ///     The <see cref="TItem" />.
        /// </returns>
        public abstract TItem CreateModelFromDataBaseModel(TItemDataBaseModel databaseModel);

        /// <summary>
        ///     The AddItem.
        /// </summary>
        /// <param name="item">
        ///     The item.
        /// </param>
        /// <param name="itemAlreadySavedCheck">
        ///     The itemAlreadySavedCheck.
        /// </param>
        /// <returns>
        ///     The <see cref="Task{List}" />.
        /// </returns>
        public async Task<List<TItem>> AddItem(TItem item, Func<List<TItemDataBaseModel>, TItemDataBaseModel> itemAlreadySavedCheck)
        {
            // Reads the stored list first so that the list is returned even when nothing is added.
            // A missing key gives an empty list, not null.
            var historyDataBaseList = await GetDataBaseSavedItems();

            // With a null item or a null check, nothing is written and the stored list is returned
            // unchanged.
            if (item != null && itemAlreadySavedCheck != null)
            {
                // The check must return the matching element from this same list instance, or
                // null. Remove below matches that element by reference or by the model's Equals.
                TItemDataBaseModel newHistoryItemDataBase = itemAlreadySavedCheck(historyDataBaseList);

                // No match: the new item is created and put first, so the list stays newest-first.
                if (newHistoryItemDataBase == null)
                {
                    newHistoryItemDataBase = CreateDatabaseModel(item);

                    historyDataBaseList.Insert(0, newHistoryItemDataBase);

                    // Trimming only happens when the limit is on. With _hasMaxEntryNumber false,
                    // the list grows on every new item.
                    if (historyDataBaseList.Count > _maxSavedEntriesNumber && _hasMaxEntryNumber)
                    {
                        historyDataBaseList.RemoveAt(historyDataBaseList.Count - 1);
                    }
                }
                else
                {
                    // A match is moved to the front instead of being added twice. The count stays
                    // the same, so no trimming is needed.
                    historyDataBaseList.Remove(newHistoryItemDataBase);
                    historyDataBaseList.Insert(0, newHistoryItemDataBase);
                }

                // The whole list is written back under one key. Each call replaces what was stored
                // before.
                await _keyValueDb.SetValuesAsync(_databaseKey, historyDataBaseList);
            }

            // The list is mapped whether or not anything was written. Callers always get the
            // current history as TItem values.
            return historyDataBaseList.Select(CreateModelFromDataBaseModel).ToList();
        }

        /// <summary>
        ///     The GetSavedItems.
        /// </summary>
        /// <returns>
        ///     The <see cref="Task{List}" />.
        /// </returns>
        public async Task<List<TItem>> GetSavedItems()
        {
            var dataBaseList = await GetDataBaseSavedItems();
            return dataBaseList.Select(CreateModelFromDataBaseModel).ToList();
        }

        /// <summary>
        ///     The DeleteItem.
        /// </summary>
        /// <param name="predicate">
        ///     The predicate.
        /// </param>
        /// <returns>
        ///     True if the deletion is successful. The <see cref="Task" />.
        /// </returns>
        public async Task<bool> DeleteItem(Func<TItemDataBaseModel, bool> predicate)
        {
            List<TItemDataBaseModel> dataBaseList = await GetDataBaseSavedItems();

            // Only the first match is deleted, even if the predicate matches more than one entry.
            TItemDataBaseModel itemDataBaseModel = dataBaseList.FirstOrDefault(predicate);

            if (itemDataBaseModel != null)
            {
                bool result = dataBaseList.Remove(itemDataBaseModel);

                if (result)
                {
                    // The result now reflects the write, so true means the entry was removed and
                    // the list was saved.
                    result = await _keyValueDb.SetValuesAsync(_databaseKey, dataBaseList);
                }

                return result;
            }

            // Returns false when no entry matches, without writing to the store.
            return false;
        }

        /// <summary>
        ///     The GetDataBaseSavedItems.
        /// </summary>
        /// <returns>
        ///     The <see cref="Task" />.
        /// </returns>
        private async Task<List<TItemDataBaseModel>> GetDataBaseSavedItems()
        {
            List<TItemDataBaseModel> dataBaseList = await _keyValueDb.GetValuesAsync<TItemDataBaseModel>(_databaseKey);

            // A missing or unreadable key is treated as an empty history, so callers never get
            // null.
            dataBaseList = dataBaseList ?? new List<TItemDataBaseModel>();
            return dataBaseList;
        }
    }
}
