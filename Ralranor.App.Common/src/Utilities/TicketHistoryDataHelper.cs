/*
 * Keeps ticket history entries built from wallet items in groups by purchase month and publishes
 * them as a flat list of menu items with month headers. At construction the instance registers
 * itself as the history service's updater and starts listening for session changes.
 * LoadWalletItems brackets a fetch and history update with start and completion events.
 * UpdateTicketHistoryList merges incoming wallet items into a dictionary keyed by external ticket
 * id and into month groups. A change then runs the optional filter or rebuilds the list directly,
 * and CreateFullGroupedDataSource raises UpdateDatasource with the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.Utilities
{
    public class TicketHistoryDataHelper : ITicketHistoryUpdater
    {
        private readonly ICoreApp _coreApp;
        private readonly ITicketHistoryService _ticketHistoryService;
        private readonly ITicketItemHelper _ticketItemHelper;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IResourcesCacheService _resourcesCacheService;
        /// <summary>
        /// Optional and possibly null; handed unchanged to every TicketHistoryModel this class
        /// creates.
        /// </summary>
        private readonly TicketHistoryItemFontsModel _ticketHistoryItemFontsModel;

        public TicketHistoryDataHelper(ICoreApp coreApp, ITicketHistoryService ticketHistoryService, ITicketItemHelper ticketItemHelper,
                                       ISystemInfoHelper systemInfoHelper, ITicketingServiceApp ticketingService, IResourcesCacheService resourcesCacheService,
                                       TicketHistoryItemFontsModel ticketHistoryItemFontsModel = null)
        {
            _coreApp = coreApp;
            _ticketHistoryService = ticketHistoryService;
            _ticketItemHelper = ticketItemHelper;
            _systemInfoHelper = systemInfoHelper;
            _ticketingService = ticketingService;
            _resourcesCacheService = resourcesCacheService;
            _ticketHistoryItemFontsModel = ticketHistoryItemFontsModel;

            // The history service now holds this instance as its updater, so it can reach
            // UpdateTicketHistoryList.
            _ticketHistoryService.TicketHistoryUpdater = this;

            // The finalizer below detaches this handler again.
            _ticketingService.SessionStateChanged += OnSessionChanged;
        }

        ~TicketHistoryDataHelper()
        {
            _ticketingService.SessionStateChanged -= OnSessionChanged;
        }

        private void OnSessionChanged()
        {
            // A session without an email counts as logged out, so the month groups are dropped.
            // The id dictionary is cleared with them; the published menu list is left untouched.
            if (_ticketingService.Session?.Credentials?.Email == null)
            {
                _historyItemsGrouped.Clear();
                _historyItemsDict.Clear();
            }
        }

        /// <summary>
        /// Raised at the start of LoadWalletItems; UpdateDatasourceCompleted is raised from its
        /// finally block, so it fires on success, cancellation and exceptions alike.
        /// </summary>
        public event EventHandler UpdateDatasourceStarted;

        /// <summary>
        /// Carries the shared _currentMenuItemList instance, which is cleared and refilled on every
        /// rebuild, so a receiver holding it sees later contents.
        /// </summary>
        public event EventHandler<List<MenuItem>> UpdateDatasource;
        public event EventHandler UpdateDatasourceCompleted;

        public const string LoadingIndicatorItemId = "LoadingItem";

        /// <summary>
        /// Maps ExternalTicketId to its model, so a wallet item seen again updates the existing
        /// model instead of adding a second entry.
        /// </summary>
        readonly IDictionary<string, TicketHistoryModel> _historyItemsDict = new Dictionary<string, TicketHistoryModel>();
        /// <summary>
        /// Keyed by the first day of the purchase month; each group's list is kept newest first by
        /// purchase date.
        /// </summary>
        readonly IDictionary<DateTime, IList<TicketHistoryModel>> _historyItemsGrouped = new Dictionary<DateTime, IList<TicketHistoryModel>>();
        readonly List<MenuItem> _currentMenuItemList = new List<MenuItem>();

        /// <summary>
        /// Replaced at the start of every load; CancelAll cancels whichever source is current.
        /// </summary>
        private CancellationTokenSource _walletServiceCancellationTokenSource = new CancellationTokenSource();

        public async Task<(WalletUpdateError errorType, string errorMessage)> LoadWalletItems()
        {
            var error = WalletUpdateError.NoError;
            var explicitError = "";

            try
            {
                UpdateDatasourceStarted?.Invoke(this, EventArgs.Empty);

                // A fresh source means a CancelAll from an earlier load does not abort this one.
                _walletServiceCancellationTokenSource = new CancellationTokenSource();

                var walletItems = await Task.Run(async () => await _ticketHistoryService.GetTicketHistoryItems().WaitWithCancellation(_walletServiceCancellationTokenSource.Token));

                // When cancellation was requested without an exception being thrown, the update is
                // skipped and the method returns NoError with an empty message.
                if (!_walletServiceCancellationTokenSource.Token.IsCancellationRequested)
                {
                    var result = await Task.Run(async () =>
                    {
                        // The service's Error and ExplicitError become this method's return value.
                        return await _ticketHistoryService.UpdateHistory(_walletServiceCancellationTokenSource.Token);
                    });

                    error = result.Error;
                    explicitError = result.ExplicitError;
                }
            }
            catch (TaskCanceledException)
            {
                return (WalletUpdateError.UpdateAborted, "");
            }
            finally
            {
                UpdateDatasourceCompleted?.Invoke(this, EventArgs.Empty);
            }

            return (error, explicitError);
        }

        /// <summary>
        /// Receives the complete month groups and returns the groups to display; when null, every
        /// group is shown.
        /// </summary>
        public Func<IDictionary<DateTime, IList<TicketHistoryModel>>, CancellationToken, Task<IDictionary<DateTime, IList<TicketHistoryModel>>>> AdditionalFilterFunc { get; set; }
        /// <summary>
        /// Builds a header item from the month text; when it is null or returns null, a group gets
        /// neither a header nor spacers.
        /// </summary>
        public Func<string, TicketHistoryGroupHeaderItem> GetGroupedHeaderItemFunc { get; set; }

        /// <summary>
        /// Does nothing without a filter; when the token is cancelled after the filter returns, the
        /// published list stays as it was, and TaskCanceledException is swallowed.
        /// </summary>
        public async Task FilterDatasource(CancellationToken ct)
        {
            if (AdditionalFilterFunc == null)
                return;

            try
            {
                var filteredResult = await AdditionalFilterFunc(_historyItemsGrouped, ct);

                if (ct.IsCancellationRequested)
                    return;

                CreateFullGroupedDataSource(filteredResult);
            }
            catch (TaskCanceledException) { }
        }

        /// <summary>
        /// Cancels only the wallet load token; filter tokens belong to the caller.
        /// </summary>
        public void CancelAll()
        {
            _walletServiceCancellationTokenSource?.Cancel();
        }

        public async Task UpdateTicketHistoryList(IEnumerable<WalletItem> walletItems, CancellationToken cancellationToken)
        {
            try
            {
                // A null or empty sequence changes nothing and raises no event.
                if (walletItems != null && walletItems.Any())
                {
                    var updateDatasource = false;

                    foreach (var walletItem in walletItems)
                    {
                        if (_historyItemsDict.TryGetValue(walletItem.ExternalTicketId, out var menuItem))
                        {
                            // InitializeTicketHistoryModel's result is OR-ed in, so any single
                            // changed model triggers a rebuild.
                            updateDatasource |= menuItem.InitializeTicketHistoryModel(walletItem);
                        }
                        else
                        {
                            // Items rejected here are not stored, so they are tested again on
                            // every later update.
                            if (_ticketItemHelper.ShowAsWalletHistoryItem(walletItem))
                            {
                                updateDatasource = true;

                                var historyItem = new TicketHistoryModel(_coreApp, walletItem, _ticketItemHelper, _resourcesCacheService, null, _ticketHistoryItemFontsModel);
                                _historyItemsDict[walletItem.ExternalTicketId] = historyItem;

                                // A missing purchase date becomes DateTime.MinValue, so such items
                                // share the group for the first month of year 1.
                                var dateKey = walletItem.LayoutData.PurchaseDate.GetValueOrDefault().Date;
                                // Example: a purchase on the 17th at 14:30 is keyed to the 1st of
                                // the same month at midnight.
                                dateKey = new DateTime(dateKey.Year, dateKey.Month, 1);

                                if (_historyItemsGrouped.TryGetValue(dateKey, out var historyItemsInGroup))
                                {
                                    // Inserting before the first older entry keeps the list
                                    // descending: with entries from the 20th and 10th, one from
                                    // the 15th lands at index 1; one from the 5th finds none older
                                    // and is appended.
                                    var lastItemBeforeCurrentOne = historyItemsInGroup.FirstOrDefault(thmEx => thmEx.PurchaseDate < historyItem.PurchaseDate);

                                    if (lastItemBeforeCurrentOne != null)
                                        historyItemsInGroup.Insert(historyItemsInGroup.IndexOf(lastItemBeforeCurrentOne), historyItem);
                                    else
                                        historyItemsInGroup.Add(historyItem);
                                }
                                else
                                    _historyItemsGrouped[dateKey] = new List<TicketHistoryModel> { historyItem };
                            }
                        }

                    }

                    // The list is rebuilt only when an item was added or an existing model
                    // reported a change.
                    if (updateDatasource)
                    {
                        if (AdditionalFilterFunc != null)
                            await FilterDatasource(cancellationToken);
                        else
                            CreateFullGroupedDataSource(_historyItemsGrouped);
                    }
                }
            }
            catch (TaskCanceledException) { }
        }

        /// <summary>
        /// Groups come out in the dictionary's enumeration order, with no sorting here; empty
        /// groups get no header.
        /// </summary>
        void CreateFullGroupedDataSource(IDictionary<DateTime, IList<TicketHistoryModel>> historyItemsGrouped)
        {
            var newMenuItemList = new List<MenuItem>();

            foreach (var dateGroupedItem in historyItemsGrouped)
            {
                if (dateGroupedItem.Value.Any())
                {
                    var groupHeaderItemText = GetHeaderItemText(dateGroupedItem.Key);

                    newMenuItemList.AddRange(GetGroupHeaderItems(groupHeaderItemText));

                    newMenuItemList.AddRange(dateGroupedItem.Value);
                }
            }

            // The shared list is refilled in place before the event is raised.
            _currentMenuItemList.Clear();
            _currentMenuItemList.AddRange(newMenuItemList);
            UpdateDatasource?.Invoke(this, _currentMenuItemList);
        }

        /// <summary>
        /// Uses German month names when the app language is De and US English otherwise, formatting
        /// as full month name plus four-digit year.
        /// </summary>
        string GetHeaderItemText(DateTime purchaseDate)
        {
            var presentationText = "";

            var usCulture = new System.Globalization.CultureInfo("en-US");
            if (_systemInfoHelper.GetLanguage() == Api.Core.BaseTypes.LanguageId.De)
            {
                usCulture = new System.Globalization.CultureInfo("de-DE");
            }

            presentationText = purchaseDate.ToString("MMMM yyyy", usCulture);

            return presentationText;
        }

        /// <summary>
        /// Iterator yielding a 20-spacing spacer, the header and a 10-spacing spacer; it yields
        /// nothing when the text is blank or no header model is produced.
        /// </summary>
        IEnumerable<MenuItem> GetGroupHeaderItems(string headerText)
        {
            var items = new List<MenuItem>();

            if (!string.IsNullOrWhiteSpace(headerText))
            {
                var groupHeaderModel = GetGroupedHeaderItemFunc?.Invoke(headerText);

                if (groupHeaderModel != null)
                {
                    yield return new StyledPlaceholderMenuItem(_coreApp, null) { Spacing = 20 };
                    yield return groupHeaderModel;
                    yield return new StyledPlaceholderMenuItem(_coreApp, null) { Spacing = 10 };
                }
            }
        }
    }
}
