/*
 * Persists wallet state in a key-value database under six fixed keys: current wallet items,
 * expired items, acknowledged ticket downloads, the last known order number and two wallet-history
 * update markers. Each method reads or writes a single key through IKeyValueDatabase, except
 * ClearAllWalletDbEntrys, which resets all six. Reads fall back to empty lists when the store
 * returns null. Current items are filtered on every read through the injected validator against
 * server time, while expired items are filtered only by exact user match. AddExpiredItemsToDbAsync
 * is the only read-modify-write, merging new expired items into the stored list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Wallet
{
    public class WalletServiceDataBaseHelper : IWalletServiceDataBaseHelper
    {
        #region database accessor
        private const string AcknowledgeTicketDownloadKey = "AcknowledgeTicketDownload";
        private const string ExpiredWalletDbKey = "ExpiredWalletItemsNew";
        private const string WalletDbKey = "WalletItems";
        private const string LastKnownOrderNumberDbKey = "LastKnownOrderNumber";
        private const string WalletHistoryUpdateDateDbKey = "WalletHistoryUpdateDate";
        private const string WalletHistoryPartialUpdateDatesDbKey = "WalletHistoryPartialUpdateDates";

        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1609:PropertyDocumentationMustHaveValue", Justification = "Self Explainatory")]
        private readonly IWalletItemValidator _walletItemValidator;
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1609:PropertyDocumentationMustHaveValue", Justification = "Self Explainatory")]
        private readonly IKeyValueDatabase _keyValueDb;
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1609:PropertyDocumentationMustHaveValue", Justification = "Self Explainatory")]
        private readonly ITimeService _timeService;
        #endregion

        public WalletServiceDataBaseHelper(ICoreApp coreApp, IWalletItemValidator walletItemValidator)
        {

            _walletItemValidator = walletItemValidator;
            _keyValueDb = coreApp.GetService<IKeyValueDatabase>();
            _timeService = coreApp.GetService<ITimeService>();
        }

        public List<WalletItem> GetValidWalletItemsFromDb(string user, TargetSystem targetSystem)
        {
            // A null, empty or whitespace user returns an empty list without touching the
            // database.
            if (string.IsNullOrWhiteSpace(user))
            {
                return new List<WalletItem>();
            }

            // The ?. and ?? turn a null store result into an empty list. Items the validator
            // rejects for this user, target system and current server time are only left out of
            // the result; they stay in the store.
            return _keyValueDb.GetValues<WalletItem>(WalletDbKey)
                ?.Where(item => _walletItemValidator.ValidateWalletItem(item, user, targetSystem, _timeService.CurrentServerTime))
                .ToList() ?? new List<WalletItem>();
        }

        public async Task<bool> InsertWalletItemsToDbAsync(IEnumerable<WalletItem> items)
        {
            return await _keyValueDb.SetValuesAsync(WalletDbKey, items);
        }

        public async Task<long?> GetLastKnownOrderNumberFromDbAsync()
        {
            // Reads the key first as a plain nullable long through GetObsoleteValueAsync. Only
            // when that yields null does it read the same key as a LongDatabaseEntry and take its
            // Value, so null is returned when neither form is present.
            var lastKnownOrderNumber = await _keyValueDb.GetObsoleteValueAsync<long?>(LastKnownOrderNumberDbKey);
            return lastKnownOrderNumber ?? (await _keyValueDb.GetValueAsync<LongDatabaseEntry>(LastKnownOrderNumberDbKey))?.Value;
        }

        public Task<bool> SetLastKnownOrderNumberToDbAsync(long? lastKnownOrderNumber)
        {
            // A null order number is stored as a null entry rather than as a wrapper, so the
            // fallback read in GetLastKnownOrderNumberFromDbAsync also yields null.
            return _keyValueDb.SetValueAsync(LastKnownOrderNumberDbKey, lastKnownOrderNumber == null ? null : new LongDatabaseEntry { Value = lastKnownOrderNumber.Value });
        }

        public async Task<List<TicketDownload>> GetAlreadyAcknowledgedTicketsAsync()
        {
            return await _keyValueDb.GetValuesAsync<TicketDownload>(AcknowledgeTicketDownloadKey)
                ?? new List<TicketDownload>();
        }

        public async Task<bool> InsertAcknowledgedTicketsToDbAsync(List<TicketDownload> acknowledgedTickets)
        {
            return await _keyValueDb.SetValuesAsync(AcknowledgeTicketDownloadKey, acknowledgedTickets);
        }

        public async Task<List<WalletItem>> GetExpiredItemsAsync(string user)
        {
            // A null user skips the read, and the filter then runs over an empty list.
            var walletItems = user != null ? await _keyValueDb.GetValuesAsync<WalletItem>(ExpiredWalletDbKey) : null;
            return (walletItems ?? new List<WalletItem>()).Where(w => w.User == user).ToList();
        }

        public async Task AddExpiredItemsToDbAsync(IEnumerable<WalletItem> newExpiredTickets)
        {
            // Null or empty input skips both the read and the write.
            if (newExpiredTickets != null && newExpiredTickets.Any())
            {
                var walletItems = await _keyValueDb.GetValuesAsync<WalletItem>(ExpiredWalletDbKey) ?? new List<WalletItem>();

                foreach (var newExpiredItem in newExpiredTickets)
                {
                    var purchaseDate = newExpiredItem.LayoutData.PurchaseDate.GetValueOrDefault();
                    // Takes the first stored item that has the same ExternalTicketId or an earlier
                    // purchase date; a missing date counts as DateTime's default. For example,
                    // with stored purchase times [t5, t1] and a new item with a new id at t3, the
                    // match is the t1 item at index 1, so the new item is inserted there, giving
                    // [t5, t3, t1].
                    var foramtedWalletItem = walletItems.FirstOrDefault((item) => item.ExternalTicketId == newExpiredItem.ExternalTicketId || item.LayoutData.PurchaseDate.GetValueOrDefault() < purchaseDate );

                    if(foramtedWalletItem != null)
                    {
                        var indexofTicket = walletItems.IndexOf(foramtedWalletItem);

                        // When the ids match, the stored copy is removed so the insert below
                        // replaces it at the same index.
                        if (foramtedWalletItem.ExternalTicketId == newExpiredItem.ExternalTicketId)
                        {
                            walletItems.RemoveAt(indexofTicket);
                        }

                        walletItems.Insert(indexofTicket, newExpiredItem);
                    }
                    else
                    {
                        // If no stored item matches, the new item is appended at the end.
                        walletItems.Add(newExpiredItem);
                    }
                    
                }

                // The merged list is written back once, after all new items are placed.
                await _keyValueDb.SetValuesAsync(ExpiredWalletDbKey, walletItems);
            }
        }

        public async Task ClearAllWalletDbEntrys()
        {
            // All six writes start before any is awaited. The lists are reset to empty, the
            // partial-dates key to a fresh object, and the two single-value keys to null.
            var clearWalletHistoryPartialUpdateDates = _keyValueDb.SetValueAsync(WalletHistoryPartialUpdateDatesDbKey, new WalletHistoryPartialUpdateDates());
            var clearExpiredWalletItems = _keyValueDb.SetValuesAsync(ExpiredWalletDbKey, new List<WalletItem>());
            var clearWalletItems =_keyValueDb.SetValuesAsync(WalletDbKey, new List<WalletItem>());
            var clearAcknowledgedTicketDownloads = _keyValueDb.SetValuesAsync(AcknowledgeTicketDownloadKey, new List<TicketDownload>());
            var clearLastKnownOrderNumberFromDb = _keyValueDb.SetValueAsync<LongDatabaseEntry>(LastKnownOrderNumberDbKey, null);
            var clearWalletHistoryUpdateDateFromDb = _keyValueDb.SetValueAsync<DateTimeDatabaseEntry>(WalletHistoryUpdateDateDbKey, null);

            var tasksToWait = new Task[]
            {
                clearWalletHistoryPartialUpdateDates,
                clearExpiredWalletItems,
                clearWalletItems,
                clearAcknowledgedTicketDownloads,
                clearLastKnownOrderNumberFromDb,
                clearWalletHistoryUpdateDateFromDb
            };

            // Completes only when every reset has finished, and a failure in any of them surfaces
            // here.
            await Task.WhenAll(tasksToWait);
        }
    }
}
