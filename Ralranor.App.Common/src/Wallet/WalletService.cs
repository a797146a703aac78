/*
 * Keeps a local wallet of ticket items for the current user and target system, built from orders
 * and stored through a database helper. UpdateWalletAsync runs WalletUpdate, which calls
 * LoadTicketsFromWebApi to fetch orders and turn them into validated wallet items. That step also
 * acknowledges downloads, updates bundle tickets and builds notifications, and WalletUpdate then
 * merges the result with the stored items, saves it, tells the ticket store and records the
 * highest order number. AddToWalletAsync merges items built from given orders into the same store.
 * The two paths share _addToWalletTcs, so an update waits for a running add before reading the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using TargetSystem = Ralranor.App.Module.VasWebApi.Contracts.TargetSystem;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;
using HttpUrlTools = Ralranor.App.Module.Payment.HttpUrlTools;

namespace Ralranor.App.Common.Wallet
{
    public class WalletService : IWalletService
    {
        private readonly ICoreApp _coreApp;
        private readonly IWalletItemValidator _walletItemValidator;
        private INotificationHelper _notificationHelper;
        private INotificationService _notificationService;
        private IProductService _productService;
        private IConnectivityChecker _connectivityChecker;
        private ITimeService _timeService;
        private IVasWebApi _vasWebApi;
        private IWalletServiceDataBaseHelper _walletDbHelper;
        private IWalletItemCreator _walletItemCreator;

        /// <summary>
        /// Converts the ticketing session's background system type into the web API's target
        /// system; items are read from and tagged for the database with this value.
        /// </summary>
        private TargetSystem CurrentTargetSystem => TicketingServiceModelsToWebApiModelsConverter.ConvertBackgroundSystemType(_ticketingService.BackgroundSystemType);
        /// <summary>
        /// Null when there is no session or no credentials, and it is passed on as the user key for
        /// database reads and new items.
        /// </summary>
        private string CurrentUser => _ticketingService.Session?.Credentials?.Email;
        private bool IsUserLoggedIn => _ticketingService.Session?.User != null;
               
        /// <summary>
        /// Set while AddToWalletAsync runs and completed in its finally block; both
        /// AddToWalletAsync and WalletUpdate await it before touching the stored items.
        /// </summary>
        private TaskCompletionSource<bool> _addToWalletTcs;
        private IRecentTicketService _recentTicketService;
        private ITicketingServiceApp _ticketingService;
        /// <summary>
        /// Replaced on every UpdateWalletAsync call, after the previous one is cancelled.
        /// </summary>
        private CancellationTokenSource _updateWalletCancellationTokenSource;
        private IAppLog _appLog;

        public WalletService(ICoreApp coreApp,
            IWalletItemValidator walletItemValidator,
            IWalletItemCreator walletItemCreator,
            IWalletServiceDataBaseHelper walletServiceDataBaseHelper,
            IRecentTicketService recentTicketService,
            ITicketingServiceApp ticketingServiceApp,
            IVasWebApi vasWebApi,
            ITimeService timeService,
            IProductService productService,
            IConnectivityChecker connectivityChecker,
            INotificationService notificationService = null,
            INotificationHelper notificationHelper = null,
            IAppLog log = null)
        {
            _coreApp = coreApp;
            _recentTicketService = recentTicketService;
            _ticketingService = ticketingServiceApp;
            _vasWebApi = vasWebApi;
            _notificationService = notificationService;
            _timeService = timeService;
            _notificationHelper = notificationHelper;
            _productService = productService;
            _connectivityChecker = connectivityChecker;
            _walletItemValidator = walletItemValidator;
            _walletItemCreator = walletItemCreator;
            _walletDbHelper = walletServiceDataBaseHelper;
            _appLog = log;
        }

        public async Task<UpdateTicketsResult> UpdateWalletAsync(bool fullUpdate = false)
        {
            // Cancels the token handed to any earlier call that is still waiting, so only the
            // newest update keeps its caller waiting.
            _updateWalletCancellationTokenSource?.Cancel();
            _updateWalletCancellationTokenSource = new CancellationTokenSource();
            try
            {
                return await WalletUpdate(fullUpdate).WaitWithCancellation(_updateWalletCancellationTokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                // A cancelled wait is reported as UpdateAborted with an empty message rather than
                // thrown to the caller.
                return new UpdateTicketsResult(WalletUpdateError.UpdateAborted, "");
            }
            catch (Exception e)
            {
                // Any other exception from the update is logged and mapped to the same
                // UpdateAborted result, so callers only ever receive a result object.
                _coreApp.AppLog.Error(e.ToString());
                return new UpdateTicketsResult(WalletUpdateError.UpdateAborted, "");
            }
        }

        public List<WalletItem> GetWalletDbItems()
        {
            // Returns only items the helper treats as valid for this user and target system, not
            // every stored row.
            return _walletDbHelper.GetValidWalletItemsFromDb(CurrentUser, CurrentTargetSystem);
        }

        public async Task ClearWalletAsync()
        {
            // After the rows are deleted, the ticket store is told to reload and all notifications
            // are removed.
            await _walletDbHelper.ClearAllWalletDbEntrys();
            if (_coreApp.GetService<ITicketStore>() != null)
            {
                await _coreApp.GetService<ITicketStore>().NotifyChangeTicketStoreAsync();
            }
            _notificationService?.RemoveAllNotifications();
        }

        public async Task AddToWalletAsync(IEnumerable<Order> orders)
        {
            // If an earlier add is still running, this call waits for it so the two do not read
            // and write the stored list over each other.
            if (_addToWalletTcs != null)
            {
                await _addToWalletTcs.Task;
            }

            _addToWalletTcs = new TaskCompletionSource<bool>();

            try
            {
                // Stored items come first and new ones are appended, and then the validator
                // removes duplicates from the combined list before it is written back.
                var completeList = _walletDbHelper.GetValidWalletItemsFromDb(CurrentUser, CurrentTargetSystem);
                List<WalletItem> walletItems = await CreateWalletItems(orders);
                completeList.AddRange(walletItems);
                completeList = _walletItemValidator.RemoveDuplicateWalletItems(completeList);
                await _walletDbHelper.InsertWalletItemsToDbAsync(completeList);
            }
            finally
            {
                // The completion source is set whether creating or inserting items succeeds or
                // throws, so later AddToWalletAsync and WalletUpdate calls do not wait on it for good.
                _addToWalletTcs?.TrySetResult(true);
            }

            // Runs only when creating and inserting did not throw, because an exception leaves the
            // method from the finally block.
            if (_coreApp.GetService<ITicketStore>() != null)
            {
                await _coreApp.GetService<ITicketStore>().NotifyChangeTicketStoreAsync();
            }
        }

        /// <summary>
        /// Reports tickets as downloaded to the web API on a background task that the caller does
        /// not wait for. Tickets whose ExternalTicketId is already in the stored acknowledged list
        /// are skipped. For example, if A and B are stored and fullList holds A and C, only C is
        /// sent, and after a successful reply A, B and C are written back.
        /// </summary>
        private void AcknowledgeTickets(IEnumerable<WalletItem> fullList)
        {
            Task.Factory.StartNew(
                async () =>
                {
                    List<TicketDownload> alreadyAcknowledgedTickets =
                        await _walletDbHelper.GetAlreadyAcknowledgedTicketsAsync();
                    var ticketList = new List<AcknowledgeDownloadRequestModel>();

                    foreach (var walletItem in fullList)
                    {
                        if (alreadyAcknowledgedTickets.All(a => a.ExternalTicketId != walletItem.ExternalTicketId))
                        {
                            var t = new AcknowledgeDownloadRequestModel
                            {
                                ExternalTicketId = walletItem.ExternalTicketId,
                                ReceiptReferenceNumber = walletItem.ReceiptReferenceNumber
                            };
                            ticketList.Add(t);
                        }
                    }

                    // When every ticket was already acknowledged, no request is sent and nothing
                    // is written.
                    if (ticketList.Any())
                    {
                        WebApiResponse<NoContent, VasWebApiError> ackResponse =
                            await _vasWebApi.AcknowledgeTicketDownloadList(
                                new AcknowledgeTicketDownloadListRequest {TicketList = ticketList});
                        if (ackResponse.Success)
                        {
                            alreadyAcknowledgedTickets.AddRange(ticketList.Select(t => new TicketDownload()
                            {
                                ExternalTicketId = t.ExternalTicketId
                            }));
                        }

                        // The list is written back even when the request failed; in that case it
                        // holds only the entries that were already stored.
                        await _walletDbHelper.InsertAcknowledgedTicketsToDbAsync(alreadyAcknowledgedTickets);
                    }
                }, TaskCreationOptions.LongRunning);
        }


        /// <summary>
        /// Builds wallet items from the given orders and returns those that are not cancelled and
        /// not past ValidToMax, or, with addExpiredWalletItems, those that are only not cancelled.
        /// A ticket is skipped when its dates are invalid or when its TicketId already exists in
        /// the stored wallet or earlier in this call. Items that are neither expired nor cancelled
        /// are acknowledged, even if they are not returned.
        /// </summary>
        private async Task<List<WalletItem>> CreateWalletItems(IEnumerable<Order> orders,
            bool addExpiredWalletItems = false)
        {
            var completeList = GetWalletDbItems();
            var validWallteItems = new List<WalletItem>();
            var walletItems = new List<WalletItem>();

            foreach (var order in orders)
            {
                foreach (var sale in order.Sales)
                {
                    // The index pairs each online ticket with its position in the sale, and i + 1
                    // becomes the entitlement number, so the third ticket of a sale gets 3.
                    foreach (var (onlineTicket, i) in sale.OnlineTickets.Select((value, i) => (value, i)))
                    {
                        if (_walletItemValidator.HasValidDates(onlineTicket.CommonLayoutData) &&
                            completeList.FirstOrDefault(
                                w => w.LayoutData.TicketId == onlineTicket.CommonLayoutData.TicketId) == null &&
                            walletItems.FirstOrDefault(w => w.LayoutData.TicketId == onlineTicket.CommonLayoutData
                                                                .TicketId) == null)
                        {
                            // The tariff version that is resolved here is also passed to
                            // GetTravellerCount, so both values match.
                            var tariffVersion =
                                _productService.GetPossibleTariffVersion(sale.Product.Pv, sale.Product.Tariffversion);
                            var walletItemCreationModel = new WalletItemCreationModel
                            {
                                Order = order,
                                Sale = sale,
                                OnlineTicket = onlineTicket,
                                NumberOfEntitlement = i + 1,
                                TargetSystem = CurrentTargetSystem,
                                User = CurrentUser,
                                TariffVersion = tariffVersion,
                                ServerTime = _timeService.CurrentServerTime,
                                TravellerCount =
                                    _productService.GetTravellerCount(sale.Product.IdentExternal,
                                        sale.Product.Price.PriceLevelIdent, sale.Product.Pv, tariffVersion)
                            };

                            WalletItem newWalletItem = _walletItemCreator.CreateWalletItem(walletItemCreationModel);

                            if (!newWalletItem.IsExpired && !newWalletItem.IsCancelled)
                            {
                                validWallteItems.Add(newWalletItem);
                            }

                            // The notification path calls with addExpiredWalletItems true, so
                            // items whose ValidToMax has already passed still reach the
                            // notification helper.
                            if (!newWalletItem.IsCancelled &&
                                (_timeService.CurrentServerTime < newWalletItem.ValidToMax || addExpiredWalletItems))
                            {
                                walletItems.Add(newWalletItem);
                            }
                        }
                    }
                }
            }

            // The pending-transactions check runs in the background; failures are handed to the
            // app log instead of the caller.
            _coreApp.GetService<IPendingTransactionsHelper>().CheckWalletItems(walletItems).DoNotWait(_coreApp.AppLog);
            AcknowledgeTickets(validWallteItems);

            return walletItems;
        }

        /// <summary>
        /// Fetches orders with active tickets and turns them into valid and invalid wallet items,
        /// and runs acknowledgement, bundle, notification and recent-ticket work as side effects.
        /// Success means the response carried content, not response.Success. When content is null,
        /// the first matching case picks the error: HttpRequestException, then timeout, then any
        /// other non-success reply, whose message is kept.
        /// </summary>
        private async Task<LoadTicketsFromWebApiResult> LoadTicketsFromWebApi(bool fullUpdate = false)
        {
            var error = WalletUpdateError.NoError;
            string explicitError = "";
            var validTicketsFromWebApi = new List<WalletItem>();
            var invalidTicketsFromWebApi = new List<WalletItem>();

            var orderRequest = new OrderWithActiveTicketsRequest
            {
                MultitripTicketsExternalProductIdents = _productService.GetBundleTicketGattungIds()
            };

            long? lastKnownOrderNumber = await _walletDbHelper.GetLastKnownOrderNumberFromDbAsync();
            // Without a full update and with a stored order number, only orders after that number
            // are requested; otherwise every order with active tickets is requested.
            if (!fullUpdate && lastKnownOrderNumber.HasValue)
            {
                orderRequest.LastKnownOrderNumber = lastKnownOrderNumber.Value;
            }

            WebApiResponse<IEnumerable<Order>, VasWebApiError> response =
                await _vasWebApi.OrdersWithActiveTickets(orderRequest);

            IEnumerable<Order> ordersList = response?.Content;

            bool isSuccessful = ordersList != null;
            if (response.Success)
            {
                error = WalletUpdateError.NoError;
            }

            if (isSuccessful)
            {
                if (ordersList.Any())
                {
                    var walletItemCreationModels = new List<WalletItemCreationModel>();

                    // Flattens every order into (order, sale) pairs, so each online ticket is
                    // built together with the order and sale it came from.
                    foreach (var(order, sale) in ordersList.SelectMany(order => order.Sales.Select(sale => (order, sale))))
                    {
                        foreach (var (onlineTicket, i) in sale.OnlineTickets.Select((value, i) => (value, i)))
                        {
                            DateTime walletTicketValidToDate =
                                onlineTicket.CommonLayoutData.GetMaximumValidToDate().AddMinutes(WalletHelper.AdditionalTimeValidToInMinutes);

                            DateTime tariffVersion =
                                _productService.GetPossibleTariffVersion(sale.Product.Pv, sale.Product.Tariffversion);

                            walletItemCreationModels.Add(new WalletItemCreationModel
                            {
                                Order = order,
                                Sale = sale,
                                OnlineTicket = onlineTicket,
                                NumberOfEntitlement = i + 1,
                                TargetSystem = CurrentTargetSystem,
                                User = CurrentUser,
                                TariffVersion =
                                    _productService.GetPossibleTariffVersion(sale.Product.Pv,
                                        sale.Product.Tariffversion),
                                ServerTime = _timeService.CurrentServerTime,
                                TravellerCount =
                                    _productService.GetTravellerCount(sale.Product.IdentExternal,
                                        sale.Product.Price.PriceLevelIdent, sale.Product.Pv, tariffVersion)
                            });
                        }
                    }

                    // Items are grouped by TicketId and the first of each group is kept, so a
                    // ticket that occurs in two orders yields one item.
                    var walletTickets1 = _walletItemCreator.CreateWalletItems(walletItemCreationModels);

                    var walletTickets = walletTickets1
                        .GroupBy(f => f.LayoutData.TicketId)
                        .Select(f => f.FirstOrDefault())
                        .ToList();

                    // Validity is judged against server time, not device time.
                    var ticketsFromWebApi = _walletItemValidator.GetValidWalletItems(walletTickets,
                        _timeService.CurrentServerTime);

                    if (ticketsFromWebApi != null)
                    {
                        validTicketsFromWebApi.AddRange(ticketsFromWebApi);
                    }

                    var ticketsFromWebApiInvalid = _walletItemValidator.GetInvalidWalletItems(walletTickets);

                    if (ticketsFromWebApiInvalid != null)
                    {
                        invalidTicketsFromWebApi.AddRange(ticketsFromWebApiInvalid);
                    }

                    // Pending tickets are held back from acknowledgement, while every other valid
                    // ticket is reported.
                    AcknowledgeTickets(validTicketsFromWebApi.Where(ticket =>
                        ticket.TicketStatus != Module.VasWebApi.Models.ProductSearch.TicketStatus.Pending));

                    var bundleTicketIds = _productService.GetBundleTicketGattungIds();
                    // Selects orders with a sale whose product IdentExternal is a bundle ticket
                    // id; an order with two such sales appears twice. The query is deferred, so it
                    // is evaluated again at each use below.
                    var bundleTicketOrders = ordersList.SelectMany(order => order.Sales,
                            (order, sale) => new {order, sale})
                        .Where(a => bundleTicketIds.FirstOrDefault(id => id == a.sale.Product.IdentExternal) !=
                                    null)
                        .Select(a => a.order);

                    // The bundle service gets the selected orders and a flag that is true for
                    // incremental updates and false for full ones.
                    await _coreApp.GetService<IBundleTicketService>()
                        .UpdateBundleTicketsAsync(bundleTicketOrders, !fullUpdate);

                    if (_notificationHelper != null)
                    {
                        if (bundleTicketOrders != null && bundleTicketOrders.Any())
                        {
                            var notificationOrdersToAdd =
                                _notificationHelper.GetPossibleNotifications(bundleTicketOrders);

                            if (notificationOrdersToAdd != null && notificationOrdersToAdd.Any())
                            {
                                // Passing true keeps expired items, so notifications can still be
                                // built for tickets past their end date.
                                var walletItemsToAdd = await CreateWalletItems(notificationOrdersToAdd, true);
                                await _notificationHelper.AddNotificationsAsync(walletItemsToAdd);
                            }
                        }
                    }

                    // Recent tickets are built from all fetched orders in the background, and only
                    // when a recent-ticket service was supplied.
                    _recentTicketService?.CreateRecentTicketsFromOrder(ordersList).DoNotWait(_coreApp.AppLog);
                }
            }
            else if (response.Exception?.GetType() == typeof(HttpRequestException))
            {
                error = WalletUpdateError.NoConnectivity;
            }
            else if (HttpUrlTools.IsTimeoutError(response))
            {
                error = WalletUpdateError.TimeOut;
            }
            else if (!response.Success)
            {
                error = WalletUpdateError.WebApiError;
                explicitError = response.Error?.Message;
            }

            return new LoadTicketsFromWebApiResult(isSuccessful, error, explicitError)
            {
                WalletItems = validTicketsFromWebApi, InvalidWalletItems = invalidTicketsFromWebApi
            };
        }

        /// <summary>
        /// Waits for any running add, reads the stored items and tells the ticket store, so stored
        /// data is shown before the network call. For a logged-in user with usable connectivity, it
        /// loads tickets, merges them with stored items, saves the list and records the highest
        /// order number. Notifications are then built from the final list, which is the stored list
        /// when loading failed or the user is not logged in.
        /// </summary>
        private async Task<UpdateTicketsResult> WalletUpdate(bool fullUpdate = false)
        {
            WalletUpdateError error = WalletUpdateError.NoError;
            string explicitError = "";
            if (_addToWalletTcs != null)
            {
                await _addToWalletTcs.Task;
            }

            List<WalletItem> completeTicketList = _walletDbHelper.GetValidWalletItemsFromDb(CurrentUser, CurrentTargetSystem);

            if (_coreApp.GetService<ITicketStore>() != null)
            {
                await _coreApp.GetService<ITicketStore>().NotifyChangeTicketStoreAsync();
            }


            if (IsUserLoggedIn)
            {
                // Read before loading, so the merge below and the comparison at the end use the
                // number stored before this update.
                long? lastKnownOrderNumber = await _walletDbHelper.GetLastKnownOrderNumberFromDbAsync();

                ConnectivityError connectionResult = await _connectivityChecker.CheckConnectionAsync();

                // Loading goes ahead on Success and also on DeviceOffline; any other result sets
                // NoConnectivity without a request.
                if (connectionResult == ConnectivityError.Success ||
                    connectionResult == ConnectivityError.DeviceOffline)
                {
                    LoadTicketsFromWebApiResult result = await LoadTicketsFromWebApi(fullUpdate);
                    error = result.UpdateError;
                    explicitError = result.ExplicitError;

                    if (result.IsSuccessfull)
                    {
                        var newWalletItemsIds = result.WalletItems.Select(ticket => ticket.LayoutData.TicketId);
                        var oldWalletItems = _walletDbHelper.GetValidWalletItemsFromDb(CurrentUser, CurrentTargetSystem);
                        // Stored items that were returned again are replaced by the new copies. In
                        // a full update with a known number, a stored item that was not returned
                        // survives only if its order number is above the stored one. For example,
                        // with 100 stored, an item from order 120 stays and one from order 90 is
                        // dropped; an incremental update keeps every stored item that was not
                        // returned.
                        var oldWalletItemsToKeep = oldWalletItems
                            .Where(walletItem => !newWalletItemsIds.Contains(walletItem.LayoutData.TicketId) &&
                                                 (!fullUpdate || !lastKnownOrderNumber.HasValue ||
                                                  walletItem.OrderNumber > lastKnownOrderNumber.Value))
                            .ToList();

                        var completeList = new List<WalletItem>(oldWalletItemsToKeep);

                        if (result.WalletItems?.Count() > 0)
                        {
                            completeList.AddRange(result.WalletItems);
                        }

                        // Maybe there are some TestState tickets returned from the webapi which are not acknowledged 
                        // so they must not be added to the wallet db
                        if (result.InvalidWalletItems?.Count > 0)
                        {
                            // Tickets reported as invalid are removed from the merged list,
                            // whether they came from storage or from this response.
                            var invalidTicketIds = result.InvalidWalletItems.Select(item => item.LayoutData.TicketId)
                                .ToList() ?? new List<string>();

                            completeList = completeList.Where(item => !invalidTicketIds.Contains(item.LayoutData.TicketId))
                                    .ToList() ?? completeList;
                        }

                        completeTicketList = completeList;

                        await _walletDbHelper.InsertWalletItemsToDbAsync(completeTicketList);

                        if (_coreApp.GetService<ITicketStore>() != null)
                        {
                            await _coreApp.GetService<ITicketStore>().NotifyChangeTicketStoreAsync();
                        }

                        // A successful load always ends as NoError, whatever error the load result
                        // carried.
                        error = WalletUpdateError.NoError;
                    }
                }
                else
                {
                    error = WalletUpdateError.NoConnectivity;
                }

                if (_coreApp.GetService<IPendingTransactionsHelper>() != null)
                {
                    _coreApp.GetService<IPendingTransactionsHelper>().CheckWalletItems(completeTicketList).DoNotWait(_coreApp.AppLog);
                }
                
                // The highest order number in the resulting list, or 0 when the list is empty.
                var maxOrderNumber = completeTicketList.Count > 0
                    ? completeTicketList.Max(t => t.OrderNumber)
                    : 0;
               
                // Saved when nothing was stored yet, even if the value is 0, or when it exceeds
                // the stored number; with 100 stored, 120 is saved and 90 is not.
                if (!lastKnownOrderNumber.HasValue || maxOrderNumber > 0 && maxOrderNumber > lastKnownOrderNumber)
                {
                    await _walletDbHelper.SetLastKnownOrderNumberToDbAsync(maxOrderNumber);
                }
            }
            else
            {
                error = WalletUpdateError.NotLoggedIn;
            }

            if (_notificationHelper != null)
            {
                // Runs on every path, including when the user is not logged in, using whatever
                // list the update ended with.
                await _notificationHelper.AddNotificationsAsync(completeTicketList.ToList());
            }

            return new UpdateTicketsResult(error, explicitError);
        }
    }
}
