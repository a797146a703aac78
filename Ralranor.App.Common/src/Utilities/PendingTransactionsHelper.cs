/*
 * Keeps a persisted list of order ids whose purchases have not yet reached the wallet, stored in
 * the key-value database under a key taken from configuration. CheckPendingTransactionsAsync asks
 * the web API for each stored order, adds non-canceled ones to the wallet and drops every order it
 * got content for, while CheckWalletItems drops ids already present among given wallet items. Both
 * read through GetPendingTransactionsAsync, change the list in memory and write it back through
 * SetPendingTransactionsAsync only when something was removed. Reading tries an older storage
 * format first and falls back to LongDatabaseEntry records, while writing uses LongDatabaseEntry.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.TicketingApp;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Wallet;

namespace Ralranor.App.Common.Utilities
{
    public class PendingTransactionsHelper : IPendingTransactionsHelper
    {
        private readonly IKeyValueDatabase _keyValueDatabase;
        /// <summary>
        /// Read once from configuration in the constructor; the read and the write paths both use
        /// this same key.
        /// </summary>
        private readonly string _pendingTransactionsKey;
        private readonly IVasWebApi _webApi;
        private readonly IWalletService _walletService;

        public PendingTransactionsHelper(IKeyValueDatabase keyValueDatabase, IVasWebApi vasWebApi, IConfiguration configuration, IWalletService walletService)
        {
            _keyValueDatabase = keyValueDatabase;
            _webApi = vasWebApi;
            _pendingTransactionsKey = configuration.GetValue<string>(CommonConfigValues.PendingTransactionsKey);
            _walletService = walletService;
        }

        /// <summary>
        /// Returns whether at least one order was added to the wallet, plus a ticket id. The id
        /// stays empty when nothing was added. If any of the three dependencies is null, it returns
        /// (false, "") without reading storage.
        /// </summary>
        public async Task<(bool, string)> CheckPendingTransactionsAsync()
        {
            var isPendingTransactionSaved = false;
            string purchaseTicketId = "";

            if (_walletService != null && _keyValueDatabase != null && _webApi != null)
            {

                var pendingTransactions = await GetPendingTransactionsAsync();
                var pendingTransactionsList = pendingTransactions;

                var listOfTransactionsToRemove = new List<long>();
                if (pendingTransactionsList != null && pendingTransactionsList.Count > 0)
                {
                    foreach (var orderId in pendingTransactionsList)
                    {
                        // Orders whose request fails or returns no content are not added to the
                        // remove list, so they stay stored and a later call asks for them again.
                        var response = await _webApi.GetOrder(orderId, OrderStates.WaitingForDelivery);

                        if (response.Success && response.Content != null)
                        {
                            //If the order is not canceled
                            if (response.Content.CancellationState != CancellationStateEnum.Canceled)
                            {
                                await _walletService.AddToWalletAsync(new List<Order> { response.Content });

                                isPendingTransactionSaved = true;
                                // Each added order overwrites this, so with several restored
                                // orders the id of the last non-canceled one is returned; it
                                // becomes null when the order has no sales or the first sale has
                                // no online tickets.
                                purchaseTicketId = response.Content.Sales.FirstOrDefault()?.OnlineTickets.FirstOrDefault()?.CommonLayoutData.TicketId;
                            }

                            //Remove the order from the list in all canceled/notcanceled cases
                            listOfTransactionsToRemove.Add(orderId);
                        }
                    }

                    // removed is true exactly when the remove list is non-empty, so storage is
                    // rewritten only when at least one order gave content. Example: stored [5, 7],
                    // order 5 answers and 7 fails, so [7] is written back.
                    var removed = false;
                    foreach (var itemToRemove in listOfTransactionsToRemove)
                    {
                        pendingTransactionsList.Remove(itemToRemove);
                        removed = true;
                    }

                    if (removed)
                    {
                        await SetPendingTransactionsAsync(pendingTransactionsList);
                    }
                }
            }

            return (isPendingTransactionSaved, purchaseTicketId);
        }

        /// <summary>
        /// walletItems must not be null. The pending list is never null here, since
        /// GetPendingTransactionsAsync falls back to an empty list. Example: pending [5, 7] and a
        /// wallet item with order number 7 leaves [5] stored.
        /// </summary>
        public async Task CheckWalletItems(List<WalletItem> walletItems)
        {
            var pendingTransactionsList = await GetPendingTransactionsAsync();
            var listOfTransactionsToRemove = new List<long>();

            foreach (var pendingTransaction in pendingTransactionsList)
            {
                if (walletItems.FirstOrDefault(wi => wi.OrderNumber == pendingTransaction) != null)
                {
                    listOfTransactionsToRemove.Add(pendingTransaction);
                }
            }

            var removed = false;
            foreach (var itemToRemove in listOfTransactionsToRemove)
            {
                pendingTransactionsList.Remove(itemToRemove);
                removed = true;
            }

            if (removed)
            {
                await SetPendingTransactionsAsync(pendingTransactionsList);
            }
        }


        /// <summary>
        /// Never returns null: without a database it returns an empty list, and the new-format read
        /// is coalesced to an empty list. The obsolete-format value is read first, and the
        /// LongDatabaseEntry records are consulted only when it is null, so a stored old-format
        /// value takes precedence.
        /// </summary>
        public async Task<List<long>> GetPendingTransactionsAsync()
        {
            var pendingTransactions = new List<long>();

            if (_keyValueDatabase != null)
            {
                var pendingTransactionsFromDb = await _keyValueDatabase.GetObsoleteValuesAsync<long>(_pendingTransactionsKey);

                if (pendingTransactionsFromDb != null)
                {
                    pendingTransactions = pendingTransactionsFromDb;
                }
                else
                {
                    var pendingTransactionsNew = (await _keyValueDatabase.GetValuesAsync<LongDatabaseEntry>(_pendingTransactionsKey))?.Select(v => v.Value).ToList() ?? new List<long>();
                    pendingTransactions = pendingTransactionsNew;
                }
            }

            return pendingTransactions;
        }

        /// <summary>
        /// Writes every id as a LongDatabaseEntry under the same key, so a list read in the old
        /// format is saved back in the new one. It returns false when there is no database and
        /// otherwise passes on the database's result; a null list throws in Select.
        /// </summary>
        public async Task<bool> SetPendingTransactionsAsync(List<long> pendingTransactionsList)
        {
            bool isSuccess = false;

            if (_keyValueDatabase != null)
            {
                var operationResult = await _keyValueDatabase.SetValuesAsync<LongDatabaseEntry>(_pendingTransactionsKey, pendingTransactionsList.Select(v => new LongDatabaseEntry { Value = v }).ToList());
                isSuccess = operationResult;
            }

            return isSuccess;
        }
    }
}
