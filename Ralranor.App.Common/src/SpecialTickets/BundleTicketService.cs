/*
 * Keeps a per-user list of bundle tickets in the key-value database and activates their
 * entitlements through the web API. Orders enter through AddToBundleTicketsAsync or
 * UpdateBundleTicketsAsync and pass through CreateBundleTicketsFromOrders, which updates a stored
 * ticket matched by order number and receipt reference number or builds a new one from the product
 * presentation. Every save removes duplicates and sorts before writing under one key, and readers
 * drop other users' entries and pair each ticket with its product group. ReEvaluateBundleTicket
 * and UpdateEntitlementsAsync find tickets with shared match predicates, and each change that is
 * saved is followed by a notification to the bundle ticket store when one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Database.KeyValueEntries.Product.BundleTicket;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Relation = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Relation;

namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Holds no ticket list in memory: every read goes back to the key-value database, so two calls
    /// see each other's saves, and a list held by a caller is only a snapshot that changes nothing
    /// until it is saved.
    /// </summary>
    public class BundleTicketService : IBundleTicketService
    {
        private readonly ICoreApp _coreApp;
        private readonly IConnectivityChecker _connectivityChecker;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly ICommonProductService _productService;
        private readonly ITimeService _timeService;
        private readonly IVasWebApi _webApi;
        private readonly IUserStorage _userStorage;
        private readonly IPendingTransactionsHelper _pendingTransactionHelper;
        private readonly ITicketItemHelper _ticketItemHelper;
        private readonly IBundleTicketStore _bundleTicketStore;
        private readonly ITicketingService _ticketingService;

        /// <summary>
        /// The single database key for the whole list, taken from the BundleTicket type name, and
        /// shared by every read and write here. Renaming that class changes the key, and entries
        /// stored under the old name would no longer be found.
        /// </summary>
        private static readonly string BundleTicketsDbKey = typeof(BundleTicket).Name;


        /// <summary>
        /// Only stores the dependencies. _bundleTicketStore is null-checked before each
        /// notification and _ticketItemHelper is read with a null-conditional, so those two may be
        /// null; the other services are dereferenced directly where they are used.
        /// </summary>
        public BundleTicketService(ICoreApp coreApp, ITimeService timeService,
            ICommonProductService commonProductService, IVasWebApi vasWebApi, IKeyValueDatabase keyValueDatabase,
            IConnectivityChecker connectivityChecker, ITicketingService ticketingService, IUserStorage userStorage,
            IPendingTransactionsHelper pendingTransactionsHelper, ITicketItemHelper ticketItemHelper,
            IBundleTicketStore bundleTicketStore)
        {
            _coreApp = coreApp;
            _timeService = timeService;
            _productService = commonProductService;
            _webApi = vasWebApi;
            _keyValueDatabase = keyValueDatabase;
            _connectivityChecker = connectivityChecker;
            _ticketingService = ticketingService;
            _userStorage = userStorage;
            _pendingTransactionHelper = pendingTransactionsHelper;
            _ticketItemHelper = ticketItemHelper;
            _bundleTicketStore = bundleTicketStore;
        }

        /// <summary>
        /// Null when there is no session or no credentials. The Get methods return an empty list in
        /// that case, and new tickets are stamped with this value so reads can filter on it.
        /// </summary>
        private string CurrentUserEmail => _webApi.Session?.Credentials?.Email;

        /// <inheritdoc />
        public ProductItem ReEvaluateBundleTicket(ProductItem productItem)
        {
            // Refreshes the bundle-ticket fields of a product item from the stored tickets and
            // product data, and clamps the requested entitlement count to what the ticket still
            // allows. The product group type is found first, from the ids on the item, because
            // FindTicketInfo at the end needs it.
            var productGroupType = _productService.FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);

            var oldProductItem = productItem;
            // The requested count is saved here because every branch below overwrites
            // productItem.Entitlements and then clamps this saved value.
            var oldProductEntitlements = productItem.Entitlements;

            var bundleTickets = GetBundleTickets();
            // The fixed entity has to be known before the existence check, because
            // FindBundleTicketBasicPredicate reads BundleTicketFixedEntity from the item it is
            // passed to decide whether the relation must match as well.
            productItem.BundleTicketFixedEntity = _productService.GetBundleTicketFixedEntity(productItem.GattungId, productItem.TariffId, productItem.TariffVersion);
            productItem.AlreadyBought = CheckIfBundleTicketExist(bundleTickets, oldProductItem);
            var entitlements = _productService.GetNumberOfMaxPurchases(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
            productItem.MaxNumberPurchase = entitlements;
            // Not bought yet: the count is clamped to MaxEntitlements and the activated count is
            // reset. Example: a request of 5 with MaxEntitlements 3 gives 3, and a request of 2
            // gives 2. Unlike the branches below, a request of 0 stays 0 here.
            if (productItem.IsBundleTicket && !productItem.AlreadyBought)
            {
                productItem.MaxEntitlements = _productService.GetNumberOfEntitlements(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                productItem.BuyingWithoutEntitlementActivationPossible =
                                          _productService.HasBuyingWithoutEntitlementActivationPossible(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                productItem.EntitlementsActivated = 0;
                productItem.Entitlements = oldProductEntitlements < productItem.MaxEntitlements ? oldProductEntitlements : productItem.MaxEntitlements;
            }
            else if (productItem.AlreadyBought)
            {
                // Exact match first, which also needs the same OrderNumber. When that fails, any
                // matching ticket that still has entitlements left is used instead.
                var bundleTicket = FindBundleTicket(bundleTickets, oldProductItem);

                if (bundleTicket == null)
                {
                    bundleTicket = FindSimilarBundleTicket(bundleTickets, oldProductItem);
                    if (bundleTicket != null)
                    {
                        // A similar ticket was found, so the item takes over its order number and
                        // activated count. The count is then clamped to the item's own
                        // EntitlementsLeft, and 0 becomes 1. Example: with 4 left, a request of 0
                        // gives 1, 3 gives 3 and 6 gives 4.
                        productItem.OrderNumber = bundleTicket.Item2.ProductItem.OrderNumber;
                        productItem.EntitlementsActivated = bundleTicket.Item2.ProductItem.EntitlementsActivated;
                        productItem.Entitlements = oldProductEntitlements < productItem.EntitlementsLeft ? oldProductEntitlements == 0 ? 1 : oldProductEntitlements : productItem.EntitlementsLeft;
                    }
                    else
                    {
                        // No stored ticket fits after all, so the item is handled as a fresh
                        // purchase. The count is clamped to MaxEntitlements and 0 becomes 1.
                        // Example: max 3 and a request of 0 give 1.
                        productItem.AlreadyBought = false;
                        productItem.EntitlementsActivated = 0;
                        productItem.Entitlements = oldProductEntitlements < productItem.MaxEntitlements ? oldProductEntitlements == 0 ? 1 : oldProductEntitlements : productItem.MaxEntitlements;
                    }
                }
                else
                {
                    // Exact match: the stored ticket's EntitlementsLeft is the upper bound.
                    // Example: 2 left and a request of 5 give 2; a request of 0 gives 1.
                    productItem.EntitlementsActivated = bundleTicket.Item2.ProductItem.EntitlementsActivated;
                    productItem.Entitlements = oldProductEntitlements < bundleTicket.Item2.ProductItem.EntitlementsLeft ? oldProductEntitlements == 0 ? 1 : oldProductEntitlements : bundleTicket.Item2.ProductItem.EntitlementsLeft;
                }
            }

            // The BEGIN parameter is rebuilt with its own selected date, so it reflects the
            // product item after the changes above. Items that have no BEGIN parameter, or whose
            // value is not a BeginParameter, skip this step.
            var defaultParameterApp = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN);
            var defaultBeginParameter = defaultParameterApp?.SelectedValue as BeginParameter;
            if (defaultBeginParameter != null)
            {
                defaultParameterApp.SelectedValue = _productService.UpdateBeginParameter(defaultBeginParameter, productItem, defaultBeginParameter.SelectedDate);
            }

            // Update TicketInfo
            var ticketInfo = _productService.FindTicketInfo(productGroupType, productItem);
            // A null lookup keeps whatever TicketInfo the item already had instead of clearing it.
            if (ticketInfo != null)
            {
                productItem.TicketInfo = ticketInfo;
            }

            return productItem;
        }

        /// <inheritdoc />
        public async Task ClearBundleTicketsAsync()
        {
            // Writes an empty list under the shared key. This removes the tickets of every user,
            // not just the current one, because the key is not per user.
            await SaveBundleTicketsToDbAsync(new List<BundleTicket>());
            if (_bundleTicketStore != null)
            {
                await _bundleTicketStore.NotifyChangeBundleTicketStoreAsync();
            }
        }


        /// <summary>
        /// Does nothing when no GattungIds are configured for bundle tickets or the order is null.
        /// Only the first ticket built from the order is appended, and the result is saved to the
        /// database.
        /// </summary>
        public async Task AddToBundleTicketsAsync(Order bundleTicketOrder)
        {
            var bundleTicketGattungIds = _productService.GetBundleTicketGattungIds();
            if (bundleTicketGattungIds != null && bundleTicketGattungIds.Any())
            {
                // Reads the raw stored list, tickets of other users included, so the save below
                // keeps them. CreateBundleTicketsFromOrders reads through GetBundleTicketsAsync,
                // which filters by user instead.
                var oldBundleTickets = await GetBundleTicketsFromDbAsync();

                if (bundleTicketOrder != null)
                {
                    var bundleTicketsList = await CreateBundleTicketsFromOrders(new List<Order>() { bundleTicketOrder });
                    if (bundleTicketsList.Any())
                    {
                        var bundleTicket = bundleTicketsList.FirstOrDefault()?.Item2;
                        if (bundleTicket != null)
                        {
                            // If the built ticket is an update of one already stored, both copies
                            // are now in the sequence. The save removes the duplicate and keeps
                            // the one with the higher activated count.
                            oldBundleTickets = oldBundleTickets.Append(bundleTicket);
                            await SaveBundleTicketsToDbAsync(oldBundleTickets);
                            if (_bundleTicketStore != null)
                            {
                                await _bundleTicketStore.NotifyChangeBundleTicketStoreAsync();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// With addToExisting false, the whole stored list, entries of other users included, is
        /// replaced by the tickets built from these orders. With true, the new tickets are appended
        /// and the duplicate removal in the save settles overlaps. Nothing is written when the
        /// orders are null or empty.
        /// </summary>
        public async Task UpdateBundleTicketsAsync(IEnumerable<Order> bundleTicketOrders, bool addToExisting)
        {
            var bundleTicketGattungIds = _productService.GetBundleTicketGattungIds();
            if (bundleTicketGattungIds != null && bundleTicketGattungIds.Any())
            {
                var oldBundleTickets = await GetBundleTicketsFromDbAsync();
                if (bundleTicketOrders?.Any() ?? false)
                {
                    var bundleTicketsList = await CreateBundleTicketsFromOrders(bundleTicketOrders);
                    var newBundleTickets = bundleTicketsList.Select(bt => bt.Item2);
                    if (addToExisting)
                    {
                        newBundleTickets = oldBundleTickets.Concat(newBundleTickets);
                    }

                    await SaveBundleTicketsToDbAsync(newBundleTickets);
                    if (_bundleTicketStore != null)
                    {
                        await _bundleTicketStore.NotifyChangeBundleTicketStoreAsync();
                    }
                }
            }
        }


        /// <summary>
        /// Returns the current user's tickets, each paired with its product group. As a side
        /// effect, entries that belong to other users are deleted from the database.
        /// </summary>
        public List<Tuple<ProductGroupType, BundleTicket>> GetBundleTickets()
        {
            if (string.IsNullOrWhiteSpace(CurrentUserEmail))
            {
                return new List<Tuple<ProductGroupType, BundleTicket>>();
            }

            var bundleTickets = GetBundleTicketsFromDb();
            // The filter is a deferred query, so both Count calls and the later enumerations run
            // it again. Example: 3 stored entries of which 2 belong to this user give counts of 3
            // and 2, and only those 2 are written back.
            var bundleTicketsCurrentUser = bundleTickets?.Where(rt => rt.User == CurrentUserEmail);
            if (bundleTickets?.Count() != bundleTicketsCurrentUser?.Count())
            {
                SaveBundleTicketsToDb(bundleTicketsCurrentUser);
            }
            return FilterByProduct(bundleTicketsCurrentUser);
        }


        /// <summary>
        /// Same as GetBundleTickets, but the user filter is materialized with ToList, so the saved
        /// list and the returned list come from one evaluation.
        /// </summary>
        public async Task<List<Tuple<ProductGroupType, BundleTicket>>> GetBundleTicketsAsync()
        {
            if (string.IsNullOrWhiteSpace(CurrentUserEmail))
            {
                return new List<Tuple<ProductGroupType, BundleTicket>>();
            }

            var bundleTickets = await GetBundleTicketsFromDbAsync();
            var bundleTicketsCurrentUser = bundleTickets?.Where(rt => rt.User == CurrentUserEmail).ToList();
            if (bundleTickets?.Count() != bundleTicketsCurrentUser?.Count())
            {
                await SaveBundleTicketsToDbAsync(bundleTicketsCurrentUser);
            }
            return FilterByProduct(bundleTicketsCurrentUser);
        }


        /// <summary>
        /// Pairs each ticket that has a ProductItem with its product group type, and keeps only the
        /// first ticket per OrderNumber. Input is sorted by PriceLevelId and then GattungId, so
        /// that order decides which ticket wins. All tickets with a null OrderNumber collapse into
        /// one.
        /// </summary>
        private List<Tuple<ProductGroupType, BundleTicket>> FilterByProduct(IEnumerable<BundleTicket> bundleTicketsCurrentUser)
        {
            var result = new List<Tuple<ProductGroupType, BundleTicket>>();
            if (bundleTicketsCurrentUser != null && bundleTicketsCurrentUser.Any())
            {
                foreach (var ticket in bundleTicketsCurrentUser.Where(x => x.ProductItem != null))
                {
                    var productGroup = _productService.FindProductGroupType(ticket.ProductItem.ProductGroupId, ticket.ProductItem.TariffId, ticket.ProductItem.TariffVersion);
                    if (result.FirstOrDefault(bt => bt.Item2.ProductItem.OrderNumber == ticket.ProductItem.OrderNumber) ==
                        null)
                    {
                        result.Add(new Tuple<ProductGroupType, BundleTicket>(productGroup, ticket));
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Activates entitlements for a stored bundle ticket. The work runs inside an AsyncCommand
        /// shown by the progress view model, and the locals declared here are captured by the
        /// lambda. The returned result is built from them after the command finishes. The error
        /// starts as NoError and the success flag starts as true, and only failure paths change
        /// them.
        /// </summary>
        public async Task<EntitlementsUpdateResult> UpdateEntitlementsAsync(ProductItem productItem)
        {
            Order order = null;
            var ticketId = "";
            var error = EntitlementsUpdateError.NoError;
            var entitlementsCreatedSuccessfull = true;

            // The lambda does not run here. It runs when Execute is called below, after the
            // command has been handed to the progress view model.
            var updateEntitlementsCommand = new AsyncCommand(async (cmd, cmdParam) =>
            {
                var duplexPurchaseHelper = _coreApp.GetService<DuplexPurchaseHelper>();
                var lastTimeBought = duplexPurchaseHelper.LastTimeBought;
                // Blocks a second purchase inside the blockade window, measured in server time.
                // Example: last purchase at 12:00:00 and a blockade of 30 seconds refuse any call
                // until 12:00:30.
                if (lastTimeBought.AddSeconds(duplexPurchaseHelper.DuplexPurchaseBlockadeTimerInSeconds) > _timeService.CurrentServerTime)
                {
                    _coreApp.AppLog.Error("BundleTicketService: double purchase in specified span");
                    entitlementsCreatedSuccessfull = false;
                    error = EntitlementsUpdateError.DoubleTicketPurchaseInSpecifiedSpan;
                    cmd.Successfull = entitlementsCreatedSuccessfull;
                    return;
                }

                // Needs an exact match, order number included. An item that is not a stored bundle
                // ticket ends in EntitlementsInvalid further down.
                var bundleTickets = await GetBundleTicketsAsync();
                var foundItem = FindBundleTicket(bundleTickets, productItem);
                if (foundItem != null)
                {
                    var pendingTransactionCheck = await _pendingTransactionHelper.CheckPendingTransactionsAsync();
                    // While a pending transaction is reported, no new entitlements are requested,
                    // and the call ends as EntitlementsInvalid.
                    if (pendingTransactionCheck.Item1)
                    {
                        entitlementsCreatedSuccessfull = false;
                        error = EntitlementsUpdateError.EntitlementsInvalid;
                    }
                    else
                    {
                        // The request model stored with the ticket is changed in place below
                        // (relation, departure) before it is sent.
                        var entitlementModel = foundItem.Item2.EntitlementsRequestModel;

                        var defaultParameterApp = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BEGIN)?.SelectedValue;
                        var startTimeParameter = defaultParameterApp as BeginParameter;
                        // Whether START and DEST parameters exist decides the branch taken below.
                        // Their selected values may still be null or of another type, so the typed
                        // variables can be null even when the flags are true.
                        var hasStationStart = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.START) != null;
                        var hasStationDest = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DEST) != null;
                        var parameterSelectionStart = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.START)?.SelectedValue;
                        var startParameter = parameterSelectionStart as StartParameter;
                        var parameterSelectionEnd = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DEST)?.SelectedValue;
                        var destParameter = parameterSelectionEnd as DestParameter;
                        var viaParameter = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.VIA)?.SelectedValue as ViaParameter;
                        // When no VIA parameter holds a ViaParameter, the INFO parameter is tried
                        // instead.
                        viaParameter ??= productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.INFO)?.SelectedValue as ViaParameter;

                        // When the request model has no order number, nothing in this block runs,
                        // and the flags keep their starting success values for the step after the
                        // lookup.
                        if (entitlementModel.OrderNumber != null)
                        {
                            var connectivityError = await _connectivityChecker.CheckConnectionAsync();
                            // A failed DNS lookup counts as connected here, so the calls go ahead;
                            // every other connectivity error ends in NoInternetConnection.
                            if (connectivityError == ConnectivityError.Ok ||
                                connectivityError == ConnectivityError.DnsLookupFailed)
                            {
                                // get Order for checks
                                var orderResult = await _webApi.GetOrder(entitlementModel.OrderNumber.Value);
                                // The pending list is read before any entitlement is created, so
                                // the order number can be added to it. It is written back after
                                // the order check, whether that succeeded or not.
                                var pendingTransactions = await _pendingTransactionHelper.GetPendingTransactionsAsync();
                                if (orderResult.Success)
                                {
                                    order = orderResult.Content;
                                    // The sale is picked by the receipt reference number stored in
                                    // the request model, since one order can hold several sales.
                                    var specialSaleOfWishedOrderNumber = orderResult.Content.Sales.FirstOrDefault(s =>
                                        s.ReceiptReferenceNumber == entitlementModel.ReceiptReferenceNumber);
                                    // Goes ahead only when the server's ticket count for this sale
                                    // equals the activated count the app knows, so local state
                                    // matches the server. Example: 2 online tickets and
                                    // EntitlementsActivated 2 go ahead; 3 tickets against 2 fall
                                    // into the else branch.
                                    if (specialSaleOfWishedOrderNumber?.OnlineTickets.Count() ==
                                        productItem.EntitlementsActivated)
                                    {
                                        // create tariffPoints
                                        var (startTariffPointSearch, firstSelectedStartTariffPointIdent, startTariffZoneId, startTariffZoneIfopt, startStationId) =
                                            PurchaseServiceHelper.CreateTariffPointSearch(startParameter, destParameter);

                                        // The tariff point route needs a START parameter plus a
                                        // resolved tariff point ident or zone id. With a START
                                        // parameter but neither value, neither branch runs and no
                                        // entitlement is created.
                                        if (hasStationStart && (!string.IsNullOrWhiteSpace(firstSelectedStartTariffPointIdent) || !string.IsNullOrWhiteSpace(startTariffZoneId)))
                                        {
                                            WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError> startTariffPointsResult = null;
                                            // The search runs only when there are search terms.
                                            // Otherwise the result stays null, and the product's
                                            // Relation is the only possible source of tariff
                                            // points.
                                            if (startTariffPointSearch.SearchTerms.Any())
                                            {
                                                startTariffPointsResult = await _webApi.ProductSearchApi.TariffPoints(_timeService.CurrentServerTime, startTariffPointSearch);
                                            }

                                            if ((startTariffPointsResult != null && startTariffPointsResult.Success && startTariffPointsResult.Content.Any())
                                                || productItem.Relation != null)
                                            {
                                                // The order number is added to the pending list
                                                // before the create calls, so a run that stops
                                                // halfway still leaves it recorded.
                                                pendingTransactions.Add(entitlementModel.OrderNumber.Value);

                                                // An empty relation is created only for the
                                                // "PAUSCHAL" price level when the sale's price has
                                                // no price level ident and the model has no relation
                                                // yet.
                                                if (entitlementModel.TariffPointRelation == null && productItem.PriceLevelId == "PAUSCHAL" && string.IsNullOrWhiteSpace(specialSaleOfWishedOrderNumber.Product.Price.PriceLevelIdent))
                                                {
                                                    entitlementModel.TariffPointRelation = new TariffPointRelationDomainModel();
                                                }

                                                if (startTariffPointsResult != null && startTariffPointsResult.Success && startTariffPointsResult.Content.Any())
                                                {
                                                    // Resolves the start and end tariff points from the
                                                    // search results, using the identifiers that
                                                    // CreateTariffPointSearch returned.
                                                    var (tariffPointStart, tariffPointEnd) = PurchaseServiceHelper.GetTariffPointsFromWebApiResult(startParameter, destParameter,
                                                        startTariffPointsResult.Content, firstSelectedStartTariffPointIdent,
                                                        startTariffZoneId, startTariffZoneIfopt, startStationId);

                                                    if (entitlementModel.TariffPointRelation != null)
                                                    {
                                                        entitlementModel.TariffPointRelation.TariffPointStart = tariffPointStart;
                                                        entitlementModel.TariffPointRelation.TariffPointEnd = tariffPointEnd;
                                                        // When the search did not resolve a point, the
                                                        // product's Relation fills it in. This happens only
                                                        // when the matching parameter exists.
                                                        if (entitlementModel.TariffPointRelation.TariffPointStart == null && productItem.Relation != null && startParameter != null)
                                                        {
                                                            entitlementModel.TariffPointRelation.TariffPointStart = productItem.Relation.From;
                                                        }

                                                        if (entitlementModel.TariffPointRelation.TariffPointEnd == null && productItem.Relation != null && destParameter != null)
                                                        {
                                                            entitlementModel.TariffPointRelation.TariffPointEnd = productItem.Relation.To;
                                                        }

                                                        // A zone in place of a station: the start point
                                                        // takes the additional tariff zone whose ident
                                                        // matches the start zone id, becomes of type
                                                        // TariffZones and loses its station, so it is sent
                                                        // as a zone.
                                                        if (startParameter.ZoneInsteadOfStation && entitlementModel.TariffPointRelation.TariffPointStart != null)
                                                        {
                                                            var addZone = tariffPointStart?.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId);
                                                            if (addZone != null)
                                                            {
                                                                tariffPointStart.Tariffzone = addZone;
                                                            }

                                                            entitlementModel.TariffPointRelation.TariffPointStart.Type = TariffPointTypes.TariffZones;
                                                            entitlementModel.TariffPointRelation.TariffPointStart.Station = null;
                                                        }

                                                        // Same conversion for the destination. It also
                                                        // requires a DestParameter, because a product can
                                                        // have no DEST parameter.
                                                        if (destParameter != null && destParameter.ZoneInsteadOfStation && entitlementModel.TariffPointRelation.TariffPointEnd != null)
                                                        {
                                                            var addZone = tariffPointEnd?.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId);
                                                            if (addZone != null)
                                                            {
                                                                tariffPointEnd.Tariffzone = addZone;
                                                            }

                                                            entitlementModel.TariffPointRelation.TariffPointEnd.Type = TariffPointTypes.TariffZones;
                                                            entitlementModel.TariffPointRelation.TariffPointEnd.Station = null;
                                                        }

                                                        // Via data is copied only when a via parameter
                                                        // exists and the product has a relation. Otherwise
                                                        // it is cleared, because the stored model is reused
                                                        // and could still hold a via from an earlier
                                                        // activation.
                                                        if (viaParameter != null && productItem.Relation != null)
                                                        {
                                                            entitlementModel.TariffPointRelation.TariffPointVia = productItem.Relation.Via;
                                                            entitlementModel.TariffPointRelation.ViaText = productItem.Relation.ViaText;
                                                        }
                                                        else
                                                        {
                                                            entitlementModel.TariffPointRelation.TariffPointVia = null;
                                                            entitlementModel.TariffPointRelation.ViaText = null;
                                                        }

                                                        entitlementModel.TariffPointRelation.TxIdent = productItem.TxIdent;
                                                    }
                                                }
                                                else if (productItem.Relation != null)
                                                {
                                                    // There are no search results, but the product has a
                                                    // relation, so start, end and via all come from that
                                                    // relation.
                                                    entitlementModel.TariffPointRelation.TariffPointStart = productItem.Relation.From;
                                                    entitlementModel.TariffPointRelation.TariffPointEnd = productItem.Relation.To;
                                                    entitlementModel.TariffPointRelation.TariffPointVia = productItem.Relation.Via;
                                                    entitlementModel.TariffPointRelation.ViaText = productItem.Relation.ViaText;
                                                    entitlementModel.TariffPointRelation.TxIdent = productItem.TxIdent;
                                                }

                                                // Departure is the server time when "now" is chosen,
                                                // plus the helper's offset if that is positive;
                                                // otherwise it is the chosen date. Example: "now"
                                                // with an offset of 120 gives server time plus two
                                                // minutes.
                                                var departureBundleTicket = startTimeParameter.DateTimeNowSelected
                                                        ? _timeService.CurrentServerTime
                                                        : startTimeParameter.SelectedDate;
                                                var timeOffset = _ticketItemHelper?.GetTimeOffsetInSeconds() ?? 0;
                                                if (startTimeParameter.DateTimeNowSelected && timeOffset > 0)
                                                {
                                                    departureBundleTicket = departureBundleTicket.AddSeconds(timeOffset);
                                                }
                                                entitlementModel.Departure = departureBundleTicket;

                                                // One CreateEntitlement call per requested
                                                // entitlement, each with the same model. The order
                                                // from the latest successful response replaces the
                                                // earlier one, and the ticket id comes from the
                                                // first successful response only. Example: 3
                                                // requested and the second call fails gives 2 calls,
                                                // and the ticket id from the first.
                                                for (var i = 0; i < productItem.Entitlements; i++)
                                                {
                                                    var result = await _webApi.CreateEntitlement(entitlementModel);
                                                    if (result.Success && result.Content?.Order != null)
                                                    {
                                                        order = result.Content.Order;
                                                        if (string.IsNullOrWhiteSpace(ticketId))
                                                        {
                                                            ticketId = GetNewestTicketId(order);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Only PaxlstTimeNotMatched becomes
                                                        // EntitlementsInvalid. Any other code, or no code at
                                                        // all, reaches the check below and becomes
                                                        // UnknownError.
                                                        if (result.Error?.Code != null)
                                                        {
                                                            switch ((ShopError)result.Error.Code)
                                                            {
                                                                case ShopError.PaxlstTimeNotMatched:
                                                                    error = EntitlementsUpdateError.EntitlementsInvalid;
                                                                    entitlementsCreatedSuccessfull = false;
                                                                    break;
                                                            }
                                                        }

                                                        if (entitlementsCreatedSuccessfull)
                                                        {
                                                            entitlementsCreatedSuccessfull = false;
                                                            error = EntitlementsUpdateError.UnknownError;
                                                        }
                                                    }

                                                    // The loop stops at the first error, so no more
                                                    // entitlements are requested after a failure.
                                                    if (error != EntitlementsUpdateError.NoError)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // No search results and no relation: no tariff
                                                // points exist to send, so nothing is requested and
                                                // the order number is not added to the pending list.
                                                entitlementsCreatedSuccessfull = false;
                                                error = EntitlementsUpdateError.UnknownError;
                                            }
                                        }
                                        else if (!hasStationStart)
                                        {
                                            // No START parameter, so no tariff point work is
                                            // needed and only the departure is set before the
                                            // requests.
                                            pendingTransactions.Add(entitlementModel.OrderNumber.Value);

                                            var departureBundleTicket = startTimeParameter.DateTimeNowSelected
                                                ? _timeService.CurrentServerTime
                                                : startTimeParameter.SelectedDate;
                                            var timeOffset = _ticketItemHelper?.GetTimeOffsetInSeconds() ?? 0;
                                            if (startTimeParameter.DateTimeNowSelected && timeOffset > 0)
                                            {
                                                departureBundleTicket = departureBundleTicket.AddSeconds(timeOffset);
                                            }
                                            entitlementModel.Departure = departureBundleTicket;

                                            // Unlike the loop above, this one does not stop on a
                                            // failure. It makes all the calls, and the error of
                                            // the last failed call is the one kept.
                                            for (var i = 0; i < productItem.Entitlements; i++)
                                            {
                                                var result = await _webApi.CreateEntitlement(entitlementModel);
                                                if (result.Success && result.Content?.Order != null)
                                                {
                                                    order = result.Content.Order;
                                                    if (string.IsNullOrWhiteSpace(ticketId))
                                                    {
                                                        ticketId = GetNewestTicketId(order);
                                                    }
                                                }
                                                else
                                                {
                                                    entitlementsCreatedSuccessfull = false;
                                                    if (result.Error != null)
                                                    {
                                                        var err = (ShopError)result.Error.Code;
                                                        // PurchaseBlocked is reported as a double purchase
                                                        // in the blockade window; every other code becomes
                                                        // UnknownError.
                                                        error = err == ShopError.PurchaseBlocked
                                                            ? EntitlementsUpdateError.DoubleTicketPurchaseInSpecifiedSpan
                                                            : EntitlementsUpdateError.UnknownError;
                                                    }
                                                    else
                                                    {
                                                        _coreApp.AppLog.Error("ErrorCode could not be casted to ShopError.");
                                                        error = EntitlementsUpdateError.UnknownError;
                                                    }
                                                }
                                            }
                                        }

                                        // Adds the latest order to the wallet after either branch.
                                        // If no call returned an order, this is the order fetched
                                        // before.
                                        await _coreApp.GetService<IWalletService>().AddToWalletAsync(new List<Order>() { order });
                                    }
                                    else
                                    {
                                        // The counts do not match. When the server already has at
                                        // least EntitlementQuantity tickets, the ticket is used up
                                        // and is removed from storage. Example: quantity 10 and 10
                                        // online tickets remove it.
                                        if (specialSaleOfWishedOrderNumber?.OnlineTickets.Count() >=
                                            specialSaleOfWishedOrderNumber?.Product.EntitlementQuantity)
                                        {
                                            await RemoveBundleTicket(foundItem);
                                        }
                                        entitlementsCreatedSuccessfull = false;
                                        error = EntitlementsUpdateError.EntitlementsInvalid;
                                    }
                                }
                                else
                                {
                                    entitlementsCreatedSuccessfull = false;
                                    error = EntitlementsUpdateError.UnknownError;
                                }

                                // Writes the pending list back, including any order number added
                                // above, even when the creation failed.
                                await _pendingTransactionHelper.SetPendingTransactionsAsync(pendingTransactions);
                            }
                            else
                            {
                                entitlementsCreatedSuccessfull = false;
                                error = EntitlementsUpdateError.NoInternetConnection;
                            }
                        }
                    }
                }
                else
                {
                    // No stored ticket matches the item, order number included, so it cannot be
                    // activated.
                    entitlementsCreatedSuccessfull = false;
                    error = EntitlementsUpdateError.EntitlementsInvalid;
                }

                // On success the stored activated count is raised first. If the first sale of the
                // order then shows exactly that many tickets, the order is added to the wallet;
                // otherwise the whole wallet is refreshed. Example: 2 activated plus 1 requested
                // gives 3, and an order with 3 tickets is added directly.
                if (entitlementsCreatedSuccessfull)
                {
                    productItem = await UpdateEntitlementsBundleTicketsAsync(productItem);
                    if (order?.Sales?.FirstOrDefault()?.OnlineTickets?.Count() == productItem.EntitlementsActivated)
                    {
                        await _coreApp.GetService<IWalletService>().AddToWalletAsync(new List<Order>() { order });
                    }
                    else
                    {
                        // update tickets
                        await _coreApp.GetService<IWalletService>().UpdateWalletAsync();
                    }
                }

                cmd.Successfull = entitlementsCreatedSuccessfull;
            });

            // The progress view model receives the command and its status text before Execute
            // runs, so it can follow the command's progress and play haptic feedback.
            var entitlementsCommandProgressViewModel = _coreApp.GetService<ICommandProgressViewModel>();
            entitlementsCommandProgressViewModel.Command = updateEntitlementsCommand;
            entitlementsCommandProgressViewModel.Status =
                _coreApp.GetService<IResourcesCacheService>().GetResString(
                    Ralranor.App.Module.Ticketing.Text.ACTIVATE_BUNDLE_TICKET);
            entitlementsCommandProgressViewModel.ShouldPlayHapticFeedback = true;

            await updateEntitlementsCommand.Execute();

            // Dialogs are closed only when the command reports success; on failure they stay open.
            if (updateEntitlementsCommand.Successfull)
            {
                await _coreApp.GetService<IPresenter>().DismissAllDialogsAsync();
            }

            // Built from the locals that the command lambda set, so the lambda has finished by the
            // time Execute returns.
            return new EntitlementsUpdateResult
            {
                Successfull = entitlementsCreatedSuccessfull,
                TicketIdToJumpTo = ticketId,
                Error = error
            };
        }


        /// <summary>
        /// True when any ticket matches by GattungId and price level, plus the relation for
        /// relation-fixed products. The order number is not compared.
        /// </summary>
        public bool CheckIfBundleTicketExist(List<Tuple<ProductGroupType, BundleTicket>> bundleTickets, ProductItem productItem)
        {
            return bundleTickets.FirstOrDefault(bt =>
                FindBundleTicketBasicPredicate(bt, productItem)) != null;
        }

        /// <summary>
        /// Adds OrderNumber equality to the basic match, so a null order number only matches a
        /// stored ticket whose order number is also null.
        /// </summary>
        private Tuple<ProductGroupType, BundleTicket> FindBundleTicket(List<Tuple<ProductGroupType, BundleTicket>> bundleTickets, ProductItem productItem)
        {
            return bundleTickets.FirstOrDefault(bt =>
                FindBundleTicketBasicPredicate(bt, productItem) &&
                bt.Item2.ProductItem.OrderNumber == productItem.OrderNumber);
        }

        /// <summary>
        /// Any matching ticket that still has entitlements left, whatever its order number. The
        /// first such ticket in list order is returned.
        /// </summary>
        private Tuple<ProductGroupType, BundleTicket> FindSimilarBundleTicket(List<Tuple<ProductGroupType, BundleTicket>> bundleTickets, ProductItem productItem)
        {
            return bundleTickets.FirstOrDefault(bt =>
                FindBundleTicketBasicPredicate(bt, productItem) &&
                bt.Item2.ProductItem.EntitlementsLeft > 0);
        }

        /// <summary>
        /// GattungId must be equal. The price level must be equal, or empty on the stored ticket
        /// while the item uses "PAUSCHAL"; the reverse does not match. When the fixed entity is
        /// Relation, CompareRelation must also hold. Example: stored "" against item "PAUSCHAL"
        /// matches, stored "PAUSCHAL" against item "" does not.
        /// </summary>
        private bool FindBundleTicketBasicPredicate(Tuple<ProductGroupType, BundleTicket> bundleTicket,
            ProductItem productItem)
        {
            var fixedMultitripEntity = productItem.BundleTicketFixedEntity;
            if (fixedMultitripEntity > MultiTripFixedEntity.Ign && fixedMultitripEntity == MultiTripFixedEntity.Relation)
            {
                if (bundleTicket.Item2.ProductItem.GattungId == productItem.GattungId)
                {
                    if (bundleTicket.Item2.ProductItem.PriceLevelId == productItem.PriceLevelId ||
                        (string.IsNullOrWhiteSpace(bundleTicket.Item2.ProductItem.PriceLevelId) && productItem.PriceLevelId == "PAUSCHAL"))
                    {
                        return CompareRelation(bundleTicket.Item2.ProductItem, productItem);
                    }
                }

                return false;
            }

            return bundleTicket.Item2.ProductItem.GattungId == productItem.GattungId &&
                                            (bundleTicket.Item2.ProductItem.PriceLevelId == productItem.PriceLevelId ||
                                                (string.IsNullOrWhiteSpace(bundleTicket.Item2.ProductItem.PriceLevelId) && productItem.PriceLevelId == "PAUSCHAL"));
        }

        /// <summary>
        /// Compares city, district, station, tariff zone and nation idents, Pv and Type, in that
        /// order, with null-conditional access throughout. Two null points count as equal, and so
        /// do a null point and one whose compared parts are all null.
        /// </summary>
        private bool CompareIdentsFromTariffPoints(TariffPoint first, TariffPoint second)
        {
            if (first?.City?.Ident == second?.City?.Ident)
            {
                if (first?.District?.Ident == second?.District?.Ident)
                {
                    if (first?.Station?.Ident == second?.Station?.Ident)
                    {
                        if (first?.Tariffzone?.Ident == second?.Tariffzone?.Ident)
                        {
                            if (first?.Nation?.Ident == second?.Nation?.Ident)
                            {
                                if (first?.Pv == second?.Pv)
                                {
                                    if (first?.Type == second?.Type)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like the ident comparison, but each city, district, station, zone and nation must also
        /// have the same ShortDescription. Two null points count as equal, so two relations without
        /// a via pass this test.
        /// </summary>
        private bool CompareTariffPoints(TariffPoint first, TariffPoint second)
        {
            if (first?.City?.Ident == second?.City?.Ident)
            {
                if (first?.City?.ShortDescription == second?.City?.ShortDescription)
                {
                    if (first?.District?.Ident == second?.District?.Ident)
                    {
                        if (first?.District?.ShortDescription == second?.District?.ShortDescription)
                        {
                            if (first?.Station?.Ident == second?.Station?.Ident)
                            {
                                if (first?.Station?.ShortDescription == second?.Station?.ShortDescription)
                                {
                                    if (first?.Tariffzone?.Ident == second?.Tariffzone?.Ident)
                                    {
                                        if (first?.Tariffzone?.ShortDescription == second?.Tariffzone?.ShortDescription)
                                        {
                                            if (first?.Nation?.Ident == second?.Nation?.Ident)
                                            {
                                                if (first?.Nation?.ShortDescription == second?.Nation?.ShortDescription)
                                                {
                                                    if (first?.Pv == second?.Pv)
                                                    {
                                                        if (first?.Type == second?.Type)
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only when both relations have a non-blank TxIdent and the two are equal, the via
        /// tariff points are equal, the via text idents are equal, and either the display texts or
        /// the via texts are equal. A missing TxIdent on either side always gives false.
        /// </summary>
        private bool CompareRelation(ProductItem firstItem, ProductItem secondItem)
        {
            if (!string.IsNullOrWhiteSpace(firstItem.Relation?.TxIdent))
            {
                if (!string.IsNullOrWhiteSpace(secondItem.Relation?.TxIdent))
                {
                    if (firstItem.Relation?.TxIdent == secondItem.Relation?.TxIdent)
                    {
                        if (CompareTariffPoints(firstItem.Relation?.Via, secondItem.Relation?.Via))
                        {
                            if (CompareVia(firstItem.Relation?.ViaText?.Ident, secondItem.Relation?.ViaText?.Ident))
                            {
                                if (CompareVia(firstItem.Relation?.ViaText?.DisplayText, secondItem.Relation?.ViaText?.DisplayText) ||
                                    CompareVia(firstItem.Relation?.ViaText?.ViaText, secondItem.Relation?.ViaText?.ViaText))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as equal; other strings must match
        /// exactly. Example: " " and null give true, "a" and "A" give false.
        /// </summary>
        private bool CompareVia(string first, string second)
        {
            if ((string.IsNullOrWhiteSpace(first) && string.IsNullOrWhiteSpace(second)) || first == second)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Turns the sales of orders that are not canceled into bundle tickets. A sale matched to a
        /// stored ticket of the current user updates that ticket; any other sale builds a new one.
        /// Nothing is saved here. The result holds only the tickets that were created or are still
        /// usable, and callers save it.
        /// </summary>
        private async Task<List<Tuple<ProductGroupType, BundleTicket>>> CreateBundleTicketsFromOrders(IEnumerable<Order> orders)
        {
            var bundleTicketsList = await GetBundleTicketsAsync();
            var resultList = new List<Tuple<ProductGroupType, BundleTicket>>();
            if (orders != null)
            {
                orders = orders.Where(o => o.CancellationState != CancellationStateEnum.Canceled);
                foreach (var order in orders)
                {
                    if (order.Sales != null)
                    {
                        foreach (var sale in order.Sales)
                        {
                            // check if ticketBundle already exist
                            var foundBundleTicket = bundleTicketsList.FirstOrDefault(bt => bt.Item2?.EntitlementsRequestModel?.OrderNumber == order.OrderNumber &&
                                bt.Item2?.EntitlementsRequestModel?.ReceiptReferenceNumber == sale.ReceiptReferenceNumber);
                            {
                                // Example: a product with EntitlementQuantity 10 and a sale with 3
                                // online tickets give 10 as the maximum and 3 as activated. A null
                                // ticket list counts as 0.
                                var pricedProduct = sale.Product;
                                var maxEntitlements = pricedProduct.EntitlementQuantity;
                                var entitlements = sale.OnlineTickets?.Count() ?? 0;

                                if (foundBundleTicket != null)
                                {
                                    // update it
                                    foundBundleTicket.Item2.ProductItem.MaxEntitlements = maxEntitlements;
                                    foundBundleTicket.Item2.ProductItem.BundleTicketFixedEntity = _productService.GetBundleTicketFixedEntity(foundBundleTicket.Item2.ProductItem.GattungId, foundBundleTicket.Item2.ProductItem.TariffId, foundBundleTicket.Item2.ProductItem.TariffVersion);
                                    foundBundleTicket.Item2.ProductItem.BuyingWithoutEntitlementActivationPossible = false;
                                    foundBundleTicket.Item2.ProductItem.EntitlementsActivated = entitlements;
                                    foundBundleTicket.Item2.ProductItem.OrderNumber = order.OrderNumber;
                                    foundBundleTicket.Item2.ProductItem.RedeemUntil = sale.RedeemUntil;

                                    // The updated ticket is taken out of the working list. It goes
                                    // back in, and into the result, only if it has entitlements
                                    // left, is not refunded and has no expired redeem date, so
                                    // used-up tickets are not returned.
                                    bundleTicketsList.Remove(foundBundleTicket);

                                    if (foundBundleTicket.Item2.ProductItem.EntitlementsLeft > 0 && !sale.IsRefunded)
                                    {
                                        if (!sale.RedeemUntil.HasValue || sale.RedeemUntil.Value > _timeService.CurrentServerTime)
                                        {
                                            bundleTicketsList.Add(foundBundleTicket);
                                            resultList.Add(foundBundleTicket);
                                        }
                                    }
                                }
                                else
                                {
                                    var priceLevelId = pricedProduct.Price?.PriceLevelIdent;
                                    var gattungId = pricedProduct.IdentExternal;
                                    // A new ticket needs a price level ident, unless the product
                                    // is PublicTransit, in which case an empty price level is
                                    // accepted. It also needs a GattungId taken from
                                    // IdentExternal, a sale that is not refunded, and no expired
                                    // redeem date.
                                    if (!string.IsNullOrWhiteSpace(priceLevelId) || (pricedProduct.ProductType == ProductType.PublicTransit && string.IsNullOrWhiteSpace(priceLevelId)))
                                    {
                                        if (!string.IsNullOrWhiteSpace(gattungId) && !sale.IsRefunded)
                                        {
                                            if (!sale.RedeemUntil.HasValue || sale.RedeemUntil.Value > _timeService.CurrentServerTime)
                                            {
                                                // create new BundleTicket
                                                var possibleTariffVersion =
                                                    _productService.GetPossibleTariffVersion(pricedProduct.Pv, pricedProduct.Tariffversion);
                                                // The tariff is looked up by Pv and the resolved
                                                // version. If none matches, the first tariff is
                                                // used.
                                                var tariff = _productService.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == pricedProduct.Pv && t.Version == possibleTariffVersion) ??
                                                             _productService.ProductPresentation.Tariffs.First();
                                                // A product matches on GattungId and price level,
                                                // where an empty price level on the sale matches the
                                                // "PAUSCHAL" product.
                                                var productGroup = tariff.Products.FirstOrDefault(p =>
                                                    p.GattungId == gattungId &&
                                                    (p.PriceLevelId == priceLevelId || (string.IsNullOrWhiteSpace(priceLevelId) && p.PriceLevelId == "PAUSCHAL")));
                                                if (productGroup != null)
                                                {
                                                    // The product group whose assigned product
                                                    // references point to the product's id or to its
                                                    // GattungId.
                                                    var productGroupType = tariff.ProductGroups.FirstOrDefault(p => p.AssignedProductRefs.FirstOrDefault(pr => pr?.pricedProductId == productGroup.Id || pr.gattungId == productGroup.GattungId) != null);
                                                    if (productGroupType != null)
                                                    {
                                                        // A ticket is built only when the group has a number
                                                        // of entitlements configured for this tariff. Sales
                                                        // of other products are skipped without a log entry.
                                                        if (_productService.HasNumberOfEntitlements(productGroupType, pricedProduct.Pv, _productService.GetPossibleTariffVersion(pricedProduct.Pv, pricedProduct.Tariffversion)))
                                                        {
                                                            if (entitlements == 0)
                                                            {
                                                                // These two logs do not stop processing: a sale with
                                                                // no entitlements yet, or an order with several
                                                                // sales, still produces a ticket.
                                                                _coreApp.AppLog.Verbose(
                                                                    $"<<<<<----->>>>> BundleTickets aus Order erstellt ---> Kauf der Order: {order.OrderNumber} war erfolgreich, aber keine Entitlements bisher erstellt");
                                                            }

                                                            if (order.Sales.Count() > 1)
                                                            {
                                                                _coreApp.AppLog.Error(
                                                                    $"BundleTicket mit Warenkorb????? - OrderNumber: {order.OrderNumber}");
                                                            }

                                                            var tariffPointRelation = sale.TariffPointRelation;
                                                            // Classifies the sale's product, then copies the
                                                            // sale's tariff point relation onto the item as its
                                                            // Relation, so CompareRelation can match it later.
                                                            var productItem = await _productService.FindProductItemClassification(productGroupType.Id, gattungId, priceLevelId, pricedProduct.Pv, possibleTariffVersion, new List<PricedProduct> { sale.Product }, tariffPointRelation);
                                                            productItem.OrderNumber = order.OrderNumber;
                                                            if (tariffPointRelation != null)
                                                            {
                                                                productItem.Relation = new Relation
                                                                {
                                                                    From = tariffPointRelation.TariffPointStart,
                                                                    To = tariffPointRelation.TariffPointEnd,
                                                                    Via = tariffPointRelation.TariffPointVia,
                                                                    ViaText = tariffPointRelation.ViaText,
                                                                    GetFlatProducts = false,
                                                                    TxIdent = tariffPointRelation.TxIdent
                                                                };
                                                            }

                                                            var startParameter = productItem.Parameters.FirstOrDefault(pi => pi.Type == ParamOnScreenTypeType.START);
                                                            if (startParameter != null)
                                                            {
                                                                // The START parameter value is rebuilt from the
                                                                // station ident, IFOPT and zone of the sale's start
                                                                // tariff point, so the stored item shows the route
                                                                // that was bought.
                                                                var tpStart = sale?.TariffPointRelation?.TariffPointStart;
                                                                if (tpStart != null)
                                                                {
                                                                    var stationIdent = tpStart.Station?.Ident;
                                                                    var stationNumber = tpStart.Station?.Ifopt;
                                                                    var zoneIdent = tpStart.Tariffzone?.Ident;
                                                                    var param = await _productService.CreateStationParameterAsync(productGroupType, startParameter,
                                                                        productItem.TariffId, productItem.TariffVersion,
                                                                        null, stationIdent, zoneIdent, null, stationNumber, null,
                                                                        productItem.ProductRelationContainer?.PricedProducts);
                                                                    startParameter.SelectedValue = param;
                                                                    var startParam = startParameter?.SelectedValue as StartParameter;
                                                                    if (startParam != null && startParam.ZoneInsteadOfStation)
                                                                    {
                                                                        zoneIdent = tpStart.Tariffzone?.Ident;
                                                                    }
                                                                    else
                                                                    {
                                                                        stationIdent = tpStart.Type == TariffPointTypes.Station
                                                                                        ? tpStart.Station.Ident
                                                                                        : tpStart.TariffPointIdent;
                                                                    }
                                                                }
                                                            }
                                                            var destParameter = productItem.Parameters.FirstOrDefault(pi => pi.Type == ParamOnScreenTypeType.DEST);
                                                            if (destParameter != null)
                                                            {
                                                                // The DEST parameter value is rebuilt in the same
                                                                // way from the sale's end tariff point.
                                                                var tpDest = sale?.TariffPointRelation?.TariffPointEnd;
                                                                if (tpDest != null)
                                                                {
                                                                    var stationIdent = tpDest.Station?.Ident;
                                                                    var stationNumber = tpDest.Station?.Ifopt;
                                                                    var zoneIdent = tpDest.Tariffzone?.Ident;
                                                                    var param = await _productService.CreateStationParameterAsync(productGroupType, destParameter,
                                                                        productItem.TariffId, productItem.TariffVersion,
                                                                        null, stationIdent, zoneIdent, null, stationNumber, null,
                                                                        productItem.ProductRelationContainer?.PricedProducts);
                                                                    destParameter.SelectedValue = param;
                                                                    var destParam = destParameter?.SelectedValue as DestParameter;
                                                                    if (destParam != null && destParam.ZoneInsteadOfStation)
                                                                    {
                                                                        zoneIdent = tpDest.Tariffzone?.Ident;
                                                                    }
                                                                    else
                                                                    {
                                                                        stationIdent = tpDest.Type == TariffPointTypes.Station
                                                                                        ? tpDest.Station.Ident
                                                                                        : tpDest.TariffPointIdent;
                                                                    }
                                                                }
                                                            }

                                                            productItem.IsBundleTicket = true;
                                                            productItem.MaxEntitlements = maxEntitlements;
                                                            productItem.EntitlementsActivated = entitlements;
                                                            productItem.BuyingWithoutEntitlementActivationPossible =
                                                                false;
                                                            productItem.BundleTicketFixedEntity = _productService.GetBundleTicketFixedEntity(productItem.GattungId, productItem.TariffId, productItem.TariffVersion);
                                                            productItem.RedeemUntil = sale.RedeemUntil;

                                                            // A ticket is stored only while entitlements remain.
                                                            // Its request model comes from EntitlementHelper,
                                                            // and a null model means no ticket is added. The new
                                                            // ticket gets a fresh Guid, the current user, the
                                                            // server time as added date, and the sale departure,
                                                            // or the server time, as sale date.
                                                            if (maxEntitlements > entitlements)
                                                            {
                                                                var entitlementRequestModel =
                                                                    await EntitlementHelper.CreateEntitlementRequestModel(_ticketingService, _timeService,
                                                                        _userStorage, sale.ReceiptReferenceNumber,
                                                                        order.OrderNumber, sale.TariffPointRelation);
                                                                if (entitlementRequestModel != null)
                                                                {
                                                                    var myBundleTicket = new BundleTicket(Guid.NewGuid())
                                                                    {
                                                                        User = CurrentUserEmail,
                                                                        ProductItem = productItem,
                                                                        DateAdded = _timeService.CurrentServerTime
                                                                    };
                                                                    myBundleTicket.SaleDate = sale.Departure ?? _timeService.CurrentServerTime;
                                                                    myBundleTicket.EntitlementsRequestModel =
                                                                        entitlementRequestModel;

                                                                    var tuple = new Tuple<ProductGroupType, BundleTicket>(productGroupType,
                                                                        myBundleTicket);
                                                                    bundleTicketsList.Add(tuple);
                                                                    resultList.Add(tuple);
                                                                }
                                                            }
                                                            else if (maxEntitlements <= entitlements)
                                                            {
                                                                // entferne Einträge mit gleicher ReceiptReferenceNumber als noch zu vollständig aktivierende Bundle Ticket
                                                                var tuple = bundleTicketsList.FirstOrDefault(bt =>
                                                                    bt.Item2?.EntitlementsRequestModel?.OrderNumber == order.OrderNumber &&
                                                                    bt.Item2?.EntitlementsRequestModel?.ReceiptReferenceNumber == sale.ReceiptReferenceNumber);
                                                                // The sale is used up, so any entry with the same
                                                                // order number and receipt reference number is
                                                                // dropped from the working list.
                                                                if (tuple != null)
                                                                {
                                                                    bundleTicketsList.Remove(tuple);
                                                                }
                                                            }

                                                            // TicketInfo is set on the item only when a match is
                                                            // found.
                                                            var ticketInfo = _productService.FindTicketInfo(productGroupType, productItem);
                                                            if (ticketInfo != null)
                                                            {
                                                                productItem.TicketInfo = ticketInfo;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return resultList;
        }

        private string GetNewestTicketId(Order order)
        {
            // Takes the ticket with the latest CreatedOn in the first sale, where Max ignores null
            // dates. The result is null when the order has no sales or no tickets.
            var specialSaleOfWishedOrderNumber = order.Sales?.FirstOrDefault();
            var createdOnMaxDate = specialSaleOfWishedOrderNumber?.OnlineTickets?.Max(t => t.CommonLayoutData?.CreatedOn);
            return specialSaleOfWishedOrderNumber?.OnlineTickets
                    ?.FirstOrDefault(t => t.CommonLayoutData?.CreatedOn == createdOnMaxDate)
                    ?.CommonLayoutData?.TicketId;
        }


        private async Task RemoveBundleTicket(Tuple<ProductGroupType, BundleTicket> bundleTicketTuple)
        {
            // Reads the current user's tickets again and removes the entry equal to the given
            // tuple, since Tuple compares both of its items with Equals. Only this user's tickets
            // are written back.
            var bundleTicketTuples = await GetBundleTicketsAsync();
            bundleTicketTuples.Remove(bundleTicketTuple);
            var bundleTickets = bundleTicketTuples.Select(bt => bt.Item2);
            await SaveBundleTicketsToDbAsync(bundleTickets);
            if (_bundleTicketStore != null)
            {
                await _bundleTicketStore.NotifyChangeBundleTicketStoreAsync();
            }
        }


        /// <summary>
        /// Adds the requested entitlements to the stored ticket's activated count and saves the
        /// list. A ticket that reaches its maximum is removed, and a fresh copy goes to recent
        /// tickets; otherwise the entry is replaced in place. Returns the stored item, or the input
        /// when no ticket matches.
        /// </summary>
        private async Task<ProductItem> UpdateEntitlementsBundleTicketsAsync(ProductItem productItem)
        {
            var bundleTicketsList = await GetBundleTicketsAsync();
            var returnProductItem = productItem;
            if (productItem != null)
            {
                // check if bundleTicket already exists
                var foundItem = FindBundleTicket(bundleTicketsList, productItem);
                if (foundItem?.Item2?.ProductItem != null)
                {
                    // Find Product Group
                    var productGroup = _productService.FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);

                    // Example: 3 activated plus 2 requested gives 5; with MaxEntitlements 5 the
                    // ticket is removed below.
                    foundItem.Item2.ProductItem.EntitlementsActivated += productItem.Entitlements;
                    var newItem = new Tuple<ProductGroupType, BundleTicket>(productGroup, foundItem.Item2);

                    if (foundItem.Item2.ProductItem.EntitlementsActivated >=
                        foundItem.Item2.ProductItem.MaxEntitlements)
                    {
                        bundleTicketsList.Remove(foundItem);

                        // The copy is reset to 0 activated, 1 entitlement and no order number, so
                        // buying it again from recent tickets starts a new purchase.
                        var newBundleTicketCopy = foundItem.Item2.ProductItem.CreateCopy(_coreApp);
                        if (newBundleTicketCopy != null)
                        {
                            newBundleTicketCopy.EntitlementsActivated = 0;
                            newBundleTicketCopy.Entitlements = 1;
                            newBundleTicketCopy.OrderNumber = null;
                            await _coreApp.GetService<IRecentTicketService>()
                                .AddToRecentTicketsAsync(newBundleTicketCopy);
                        }
                    }
                    else
                    {
                        // Replacing at the same index keeps the order, and the new tuple carries
                        // the product group looked up again above.
                        var index = bundleTicketsList.IndexOf(foundItem);
                        bundleTicketsList.Remove(foundItem);
                        bundleTicketsList.Insert(index, newItem);
                    }

                    await SaveBundleTicketsToDbAsync(bundleTicketsList.Select(bt => bt.Item2));
                    if (_bundleTicketStore != null)
                    {
                        await _bundleTicketStore.NotifyChangeBundleTicketStoreAsync();
                    }

                    returnProductItem = foundItem.Item2.ProductItem;
                }
            }

            return returnProductItem;
        }

        private IEnumerable<BundleTicket> GetBundleTicketsFromDb()
        {
            // Reads the obsolete format first, then the database entries converted to tickets, and
            // falls back to an empty list. Duplicate removal and sorting are deferred queries, so
            // each enumeration runs them again.
            var result = _keyValueDatabase.GetObsoleteValues<BundleTicket>(BundleTicketsDbKey) ??
                    _keyValueDatabase.GetValues<BundleTicketDatabaseEntry>(BundleTicketsDbKey)?.Select(entry => entry.ToBundleTicket(_coreApp)) ??
                    new List<BundleTicket>();
            if (result != null && result.Any())
            {
                result = RemoveDuplicateBundleTickets(result);
                result = SortBundleTickets(result);
            }

            return result;
        }

        private async Task<IEnumerable<BundleTicket>> GetBundleTicketsFromDbAsync()
        {
            // Same order as the synchronous read: the entry format is read only when the obsolete
            // read returns null.
            IEnumerable<BundleTicket> result = await _keyValueDatabase.GetObsoleteValuesAsync<BundleTicket>(BundleTicketsDbKey);
            if (result == null)
            {
                var entries = await _keyValueDatabase.GetValuesAsync<BundleTicketDatabaseEntry>(BundleTicketsDbKey);
                result = entries?.Select(entry => entry.ToBundleTicket(_coreApp)) ?? new List<BundleTicket>();
            }

            if (result != null && result.Any())
            {
                result = RemoveDuplicateBundleTickets(result);
                result = SortBundleTickets(result);
            }

            return result;
        }

        private bool SaveBundleTicketsToDb(IEnumerable<BundleTicket> bundleTickets)
        {
            // Returns false and writes nothing for null; an empty list is written, which empties
            // the key. Duplicates are removed and the list is sorted before each ticket is
            // converted to a database entry.
            var result = false;
            if (bundleTickets != null)
            {
                bundleTickets = RemoveDuplicateBundleTickets(bundleTickets);
                bundleTickets = SortBundleTickets(bundleTickets);
                result = _keyValueDatabase.SetValues(BundleTicketsDbKey, bundleTickets.Select(entry => BundleTicketDatabaseEntry.FromBundleTicket(entry)));
            }

            return result;
        }

        private async Task<bool> SaveBundleTicketsToDbAsync(IEnumerable<BundleTicket> bundleTickets)
        {
            // Async counterpart with the same rules; callers here ignore the returned flag.
            var result = false;
            if (bundleTickets != null)
            {
                bundleTickets = RemoveDuplicateBundleTickets(bundleTickets);
                bundleTickets = SortBundleTickets(bundleTickets);
                result = await _keyValueDatabase.SetValuesAsync(BundleTicketsDbKey, bundleTickets.Select(entry => BundleTicketDatabaseEntry.FromBundleTicket(entry)));
            }

            return result;
        }

        /// <summary>
        /// Das leere ProductParameter-Problem bei Bundletickets entsteht, weil aus dieser Liste die Bundletickets mehrfach aktualisiert werden (jedes Mal, wenn man Tickets besorgt, wird danach die Bundleticket-Liste in der DB gespeichert).
        /// Dass Bundleticketliste dieses Problem hat und das abgefangen wird kann man im Log von Appcenter verifizieren.
        /// Das Ganze wirkt sich dann wie folgt negativ aus: Erst funktionieren die allerersten Tickets weil sie von der WebApi erzeugt wurden, dann kommt das Bundleticket mit leerem ProductParameter und alle Nachfolgetickets kriegen die leeren Productparameter zugewiesen.
        /// </summary>
        private IEnumerable<BundleTicket> RemoveDuplicateBundleTickets(IEnumerable<BundleTicket> bundleTickets)
        {
            // Groups tickets by GattungId, PriceLevelId and OrderNumber, and from each group keeps
            // the first ticket with the highest activated count. Groups come out in the order they
            // first appear. Example: two entries of one group with 1 and 3 activated keep the one
            // with 3.
            if (bundleTickets != null && bundleTickets.Any())
            {
                return bundleTickets.GroupBy(ticket => new { ticket.ProductItem.GattungId, ticket.ProductItem.PriceLevelId, ticket.ProductItem.OrderNumber })
                    .Select(group =>
                    {
                        var groupMax = group.Max(y => y.ProductItem.EntitlementsActivated);
                        return group.FirstOrDefault(ticket => ticket.ProductItem.EntitlementsActivated == groupMax);
                    }).Where(ticket => ticket != null);
            }

            return bundleTickets;
        }

        private IEnumerable<BundleTicket> SortBundleTickets(IEnumerable<BundleTicket> bundleTickets)
        {
            if (bundleTickets != null && bundleTickets.Any())
            {
                // Sorts by PriceLevelId, then GattungId, with the default string comparer; null
                // keys come first. OrderBy is stable, so ties keep the order they had after
                // duplicate removal.
                bundleTickets = bundleTickets.OrderBy(bt => bt.ProductItem?.PriceLevelId).ThenBy(bt => bt.ProductItem?.GattungId);
            }

            return bundleTickets;
        }
    }
}
