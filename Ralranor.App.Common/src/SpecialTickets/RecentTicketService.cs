/*
 * Keeps a per-user list of recently bought tickets in the key-value database, all stored under one
 * key. Tickets come in either one at a time as a ProductItem or in bulk from web API orders. Bulk
 * orders are filtered, deduplicated, capped, turned into product items through the product service
 * and then fed one by one into the same private add routine. That routine reloads the current
 * list, replaces a matching entry, puts the new ticket in front, trims to the configured maximum
 * and writes the whole list back. Reading the list also deletes other users' entries from storage
 * and pairs each ticket with its product group type, newest first. A registered IRecentTicketStore
 * is notified after additions and before clearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Database.KeyValueEntries;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;

namespace Ralranor.App.Common.SpecialTickets
{
    public class RecentTicketService : IRecentTicketService
    {
        /// <summary>
        /// The key is the simple class name of RecentTicket, so renaming that class changes the key
        /// and previously stored entries are no longer found.
        /// </summary>
        private static readonly string RecentTicketsDbKey = typeof(RecentTicket).Name;

        private readonly ICoreApp _coreApp;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly ICommonProductService _productService;
        private readonly ITimeService _timeService;
        private readonly IVasWebApi _webApi;

        public RecentTicketService(
            ICoreApp coreApp,
            ITimeService timeService,
            ICommonProductService commonProductService,
            IVasWebApi vasWebApi,
            IKeyValueDatabase keyValueDatabase)
        {
            _coreApp = coreApp;
            _timeService = timeService;
            _productService = commonProductService;
            _webApi = vasWebApi;
            _keyValueDatabase = keyValueDatabase;
        }

        /// <summary>
        /// Null when there is no session or no credentials; both read methods then return an empty
        /// list, and new tickets are stamped with this value as their owner.
        /// </summary>
        private string CurrentUserEmail => _webApi.Session?.Credentials?.Email;

        /// <summary>
        /// Überschreibt bzw, fügt ein Ticket der Liste hinzu wenn der Typ schon vorhanden ist.
        /// </summary>
        public async Task AddToRecentTicketsAsync(ProductItem productItem)
        {
            // The ticket is persisted before the store is notified, so the notification follows
            // the write.
            await CreateAndAddRecentTicketAsync(productItem);

            // The returned notification task is not awaited here and is handed to DoNotWait with
            // the app log, unlike the bulk path, which awaits it.
            if (_coreApp.GetService<IRecentTicketStore>() != null)
                _coreApp.GetService<IRecentTicketStore>().NotifyChangeRecentTicketStoreAsync().DoNotWait(_coreApp.AppLog);
        }

        public async Task CreateRecentTicketsFromOrder(IEnumerable<Order> orders)
        {
            // Keeps an order when its first sale's entitlement quantity is at most 1, or above 1
            // and equal to that sale's online ticket count; e.g. quantity 3 with only 2 online
            // tickets is dropped. An order with no sales yields null in every comparison and is
            // dropped as well.
            var filteredOrders = orders
                .Where(o =>
                    o.Sales.FirstOrDefault()?.Product.EntitlementQuantity <= 1 ||
                    o.Sales.FirstOrDefault()?.Product.EntitlementQuantity > 1 &&
                    o.Sales.FirstOrDefault()?.Product.EntitlementQuantity == o.Sales.FirstOrDefault()?.OnlineTickets.Count())
                .ToList();

            // Newest first by the creation date of the first sale's last online ticket; orders
            // where that date is null sort last.
            filteredOrders = filteredOrders
                .OrderByDescending(o => o.Sales.FirstOrDefault()?.OnlineTickets.LastOrDefault()?.CommonLayoutData?.CreatedOn)
                .ToList();

            // The order number travels with each sale so that already stored tickets from the same
            // order can be recognised later.
            var saleList = new List<(long TupleOrderNumber, Sale Sales)>();

            foreach (var order in filteredOrders)
            {
                foreach (var sale in order.Sales)
                {
                    // der gleiche Festpreis darf nicht 2x vorhanden sein, unabhängig von der Bestellnummer
                    if (saleList.FirstOrDefault(t => t.Sales.Product.IdentExternal == sale.Product.IdentExternal &&
                                                     t.Sales.Product.Price.PriceLevelIdent ==
                                                     sale.Product.Price.PriceLevelIdent).Sales == null)
                    {
                        // A missing match is detected by a null Sale, because FirstOrDefault on a
                        // value tuple returns a default tuple. Since orders are walked newest
                        // first, the sale kept for a product and price level pair comes from the
                        // newest order.
                        saleList.Add((order.OrderNumber, sale));
                    }
                }
            }

            if (saleList.Count > 0)
            {
                // Keeps the newest N sales and reverses them; e.g. 5 sales with a maximum of 3
                // keep indices 0 to 2, then run oldest to newest, so inserting each at the front
                // leaves the newest sale on top. A maximum of 0 empties the list.
                var numberOfMaxRecentEntries = GetNumberOfMaxRecentEntries();
                saleList = saleList.GetRange(0,
                    saleList.Count >= numberOfMaxRecentEntries ? numberOfMaxRecentEntries : saleList.Count);
                saleList.Reverse();

                // Snapshot taken once through the synchronous reader; it is not refreshed while
                // tickets are added below, so the skip checks compare against the state before
                // this call.
                var recentTickets = GetRecentTickets();

                #region CreateProductItems

                // One entry per sale that resolves to both a product and a product group; sales
                // that resolve to neither are skipped without notice.
                var productItemInfos = new List<ProductItemInfoModel>();
                foreach (var (orderNumber, sale) in saleList)
                {
                    #region GetRelatedProductInfo

                    var priceLevelId = sale.Product.Price.PriceLevelIdent;
                    var gattungId = sale.Product.IdentExternal;
                    var tariffId = sale.Product.Pv;
                    var tariffVersion = _productService.GetPossibleTariffVersion(sale.Product.Pv, sale.Product.Tariffversion);

                    // Falls back to the first known tariff when the sale's tariff id is unknown;
                    // First throws if there are no tariffs at all.
                    var currentTariff = _productService.ProductPresentation.Tariffs.
                        FirstOrDefault(t => t.Id == tariffId) ?? _productService.ProductPresentation.Tariffs.First();

                    var matchingPriceLevels = _productService.MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);
                    // A product matches on gattung and on either a blank price level, the exact
                    // price level, or one of the price levels the product service reports as
                    // matching.
                    var productGroup = currentTariff
                        .Products
                        .FirstOrDefault(p => p.GattungId == gattungId && (
                                                 string.IsNullOrWhiteSpace(priceLevelId) ||
                                                 p.PriceLevelId == priceLevelId ||
                                                 matchingPriceLevels.Contains(p.PriceLevelId)));

                    if (productGroup != null)
                    {
                        // The product group is the one holding a reference to the product, either
                        // by priced product id or by gattung id.
                        var relatedProductGroup =
                            currentTariff.ProductGroups.FirstOrDefault(p =>
                                p.AssignedProductRefs?.FirstOrDefault(pr => pr.pricedProductId == productGroup.Id || pr.gattungId == productGroup.GattungId) != null);

                        if (relatedProductGroup != null)
                        {
                            // Each endpoint value prefers the product's own relation, then the
                            // sale's tariff point relation, and otherwise becomes an empty string;
                            // the same pattern repeats for all six values.
                            var startStationId = string.IsNullOrWhiteSpace(sale.Product.Relation?.From?.Station?.Ident)
                                ? sale.TariffPointRelation?.TariffPointStart?.Station?.Ident ?? ""
                                : sale.Product.Relation?.From?.Station?.Ident;

                            var startTariffZoneId = string.IsNullOrWhiteSpace(sale.Product.Relation?.From?.Tariffzone?.Ident)
                                ? sale.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident ?? ""
                                : sale.Product.Relation?.From?.Tariffzone?.Ident;

                            var destinationStationId = string.IsNullOrWhiteSpace(sale.Product.Relation?.To?.Station?.Ident)
                                ? sale.TariffPointRelation?.TariffPointEnd?.Station?.Ident ?? ""
                                : sale.Product.Relation?.To?.Station?.Ident;

                            var destinationTariffZoneId = string.IsNullOrWhiteSpace(sale.Product.Relation?.To?.Tariffzone?.Ident)
                                ? sale.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident ?? ""
                                : sale.Product.Relation?.To?.Tariffzone?.Ident;

                            var startStationIfopt = string.IsNullOrWhiteSpace(sale.Product.Relation?.From?.Station?.Ifopt)
                                ? sale.TariffPointRelation?.TariffPointStart?.Station?.Ifopt ?? ""
                                : sale.Product.Relation?.From?.Station?.Ifopt;

                            var destinationStationIfopt = string.IsNullOrWhiteSpace(sale.Product.Relation?.To?.Station?.Ifopt)
                                ? sale.TariffPointRelation?.TariffPointEnd?.Station?.Ifopt ?? ""
                                : sale.Product.Relation?.To?.Station?.Ifopt;

                            // Looked up by the exact price level id only, not by the matching
                            // price levels used above.
                            var currentlyAssignedPriceLevel = currentTariff.Parameters.PriceLevels.FirstOrDefault(pl => pl.Id == priceLevelId);

                            if (currentlyAssignedPriceLevel != null)
                            {
                                // When the price level's start zone list names a zone list with at
                                // least one zone, the start is described by its tariff zone, so
                                // the start station id and IFOPT are blanked.
                                var startZoneTariffZones = currentTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.StartZoneList)?.TariffZone?.ToList();
                                if (startZoneTariffZones?.Count > 0)
                                {
                                    startStationId = "";
                                    startStationIfopt = "";
                                }

                                // Same rule for the destination side, driven by the price level's
                                // destination zone list.
                                var destinationZoneTariffZones = currentTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.DestinationZoneList)?.TariffZone?.ToList();
                                if (destinationZoneTariffZones?.Count > 0)
                                {
                                    destinationStationId = "";
                                    destinationStationIfopt = "";
                                }
                            }

                            // Each info carries exactly the one priced product of its sale, plus
                            // the order number used in the skip checks below.
                            productItemInfos.Add(new ProductItemInfoModel
                            {
                                PriceLevelId = priceLevelId,
                                GattungId = gattungId,
                                StartStationId = startStationId,
                                StartTariffZoneId = startTariffZoneId,
                                StartStationIfopt = startStationIfopt,
                                DestinationStationId = destinationStationId,
                                DestinationTariffZoneId = destinationTariffZoneId,
                                DestinationStationIfopt = destinationStationIfopt,
                                TariffId = tariffId,
                                TariffVersion = tariffVersion,
                                TupleOrderNumber = orderNumber,
                                WebApiProducts = new List<PricedProduct>
                                {
                                    sale.Product
                                }
                            });
                        }
                    }

                    #endregion
                }
                // A batched request for all infos; OK uses the returned items, NotFound falls back
                // to one request per info, and any other status adds nothing.
                var productItemsResponse = await _productService.CreateProductItems(productItemInfos);
                var saveRecentTicket = false;
                if (productItemsResponse.HttpStatusCode == System.Net.HttpStatusCode.OK)
                {
                    foreach (var productItem in productItemsResponse.Content)
                    {
                        // Matching back by gattung and price level finds one info, because the
                        // sale list was already made unique on product ident and price level,
                        // which supply these two values.
                        var relatedProductItmeInfo = productItemInfos.FirstOrDefault(x => x.GattungId == productItem.GattungId &&
                                                                                          x.PriceLevelId == productItem.PriceLevelId);
                        // Ticket soll nur hinzugefügt werden, wenn es noch nicht in den zuletzt gekauften Tickets existiert.
                        if (recentTickets.FirstOrDefault(r => r.Item2.ProductItem.OrderNumber == relatedProductItmeInfo.TupleOrderNumber &&
                                                              r.Item2.ProductItem.GattungId == productItem.GattungId &&
                                                              r.Item2.ProductItem.PriceLevelId == productItem.PriceLevelId) != null)
                            continue;
                            
                        // Each addition reloads and rewrites the whole stored list, so later items
                        // in this loop see the earlier ones. The same product from a different
                        // order passes the skip check and replaces its older entry there.
                        await CreateAndAddRecentTicketAsync(productItem);
                        saveRecentTicket = true;
                    }
                }
                else if (productItemsResponse.HttpStatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    // Here the skip check uses the info's own values, because no batched response
                    // is available to match against.
                    foreach (var productItemInfo in productItemInfos)
                    {
                        var productItem = await _productService.CreateProductItem(productItemInfo);
                        
                        // Ticket soll nur hinzugefügt werden, wenn es noch nicht in den zuletzt gekauften Tickets existiert.
                        if (recentTickets.FirstOrDefault(r => r.Item2.ProductItem.OrderNumber == productItemInfo.TupleOrderNumber &&
                                                              r.Item2.ProductItem.GattungId == productItemInfo.GattungId &&
                                                              r.Item2.ProductItem.PriceLevelId == productItemInfo.PriceLevelId) != null)
                            continue;
                        
                        await CreateAndAddRecentTicketAsync(productItem);
                        saveRecentTicket = true;
                    }
                }

                #endregion

                // Notifies only when at least one ticket was actually added, and this time the
                // notification is awaited.
                if (saveRecentTicket && _coreApp.GetService<IRecentTicketStore>() != null)
                    await _coreApp.GetService<IRecentTicketStore>().NotifyChangeRecentTicketStoreAsync();
            }
        }

        public async Task<IList<Tuple<ProductGroupType, RecentTicket>>> GetRecentTicketsAsync()
        {
            if (string.IsNullOrWhiteSpace(CurrentUserEmail))
                return new List<Tuple<ProductGroupType, RecentTicket>>();

            // Entries in the older RecentTicket format are read first; only when none exist are
            // the current database entries read and converted.
            var recentTickets = await _keyValueDatabase.GetObsoleteValuesAsync<RecentTicket>(RecentTicketsDbKey)
                       ??
                       (await _keyValueDatabase.GetValuesAsync<RecentTicketDatabaseEntry>(RecentTicketsDbKey))?
                       .Select(rt => rt.ToRecentTicket(_coreApp)).ToList();

            // Becomes an empty list when nothing is stored, so the count check below still works.
            var recentTicketsCurrentUser = recentTickets?.Where(rt => rt.User == CurrentUserEmail).ToList() ?? new List<RecentTicket>();

            // A count mismatch means other users' entries are stored, and the list is rewritten
            // with the current user's entries only. Nothing stored also counts as a mismatch (null
            // versus 0) and writes an empty list.
            if (recentTickets?.Count != recentTicketsCurrentUser?.Count)
            {
                await _keyValueDatabase.SetValuesAsync(
                    RecentTicketsDbKey,
                    recentTicketsCurrentUser.Select(rt => RecentTicketDatabaseEntry.FromRecentTicket(rt)));
            }

            var tickets = new List<Tuple<ProductGroupType, RecentTicket>>();

            if (recentTicketsCurrentUser != null && recentTicketsCurrentUser.Any())
            {
                var templist = recentTicketsCurrentUser.Where(x => x.ProductItem != null).ToList();

                if (templist != null)
                {
                    // Sorting oldest first and then inserting each pair at index 0 yields newest
                    // first; dates 1, 2, 3 end up as 3, 2, 1.
                    templist = templist.OrderBy(rt => rt.DateAdded).ToList();

                    foreach (var rt in templist)
                    {
                        // Entries without a product group id or tariff id, or whose group type
                        // cannot be found, are left out of the result but stay in storage.
                        if(!string.IsNullOrWhiteSpace(rt.ProductItem?.ProductGroupId))
                        { 
                            if(!string.IsNullOrWhiteSpace(rt.ProductItem?.TariffId)) 
                            {
                                var productGroup = _productService.FindProductGroupType(rt.ProductItem.ProductGroupId, rt.ProductItem.TariffId, rt.ProductItem.TariffVersion);
                                if (productGroup != null)
                                {
                                    tickets.Insert(0, new Tuple<ProductGroupType, RecentTicket>(productGroup, rt));
                                }
                            }
                        }
                    }
                }
            }

            return tickets;
        }

        public async Task ClearRecentTicketsAsync()
        {
            // The notification is awaited before the empty list is written, so anything read from
            // storage during that call still sees the old entries.
            if (_coreApp.GetService<IRecentTicketStore>() != null)
                await _coreApp.GetService<IRecentTicketStore>().NotifyChangeRecentTicketStoreAsync();
            // Writing an empty list removes every user's entries, not only the current user's.
            await _keyValueDatabase.SetValuesAsync(RecentTicketsDbKey, new List<RecentTicketDatabaseEntry>());
        }

        #region Synchronous methods for XAML Access

        /// <summary>
        /// Synchronous method for XAML access only. Do not use in code!
        /// </summary>
        public IList<Tuple<ProductGroupType, RecentTicket>> GetRecentTickets()
        {
            // Unlike the async reader, this one has no empty-list fallback for the user filter and
            // skips no entries whose group type lookup returns null; such pairs are returned with
            // a null group.
            if (string.IsNullOrWhiteSpace(CurrentUserEmail))
                return new List<Tuple<ProductGroupType, RecentTicket>>();

            var recentTickets = _keyValueDatabase.GetObsoleteValues<RecentTicket>(RecentTicketsDbKey)
                                ??
                                _keyValueDatabase.GetValues<RecentTicketDatabaseEntry>(RecentTicketsDbKey)?
                                    .Select(rt => rt.ToRecentTicket(_coreApp)).ToList();

            var recentTicketsCurrentUser = recentTickets?.Where(rt => rt.User == CurrentUserEmail).ToList();

            if (recentTickets?.Count != recentTicketsCurrentUser?.Count)
            {
                _keyValueDatabase.SetValues(
                    RecentTicketsDbKey,
                    recentTicketsCurrentUser.Select(rt => RecentTicketDatabaseEntry.FromRecentTicket(rt)));
            }

            var tickets = new List<Tuple<ProductGroupType, RecentTicket>>();

            if (recentTicketsCurrentUser != null && recentTicketsCurrentUser.Any())
            {
                recentTicketsCurrentUser = recentTicketsCurrentUser.OrderBy(rt => rt.DateAdded).ToList();

                foreach (var rt in recentTicketsCurrentUser.Where(x => x.ProductItem != null))
                {
                    var productGroup = _productService.FindProductGroupType(rt.ProductItem.ProductGroupId, rt.ProductItem.TariffId, rt.ProductItem.TariffVersion);
                    tickets.Insert(0, new Tuple<ProductGroupType, RecentTicket>(productGroup, rt));
                }
            }

            return tickets;
        }

        #endregion

        private async Task CreateAndAddRecentTicketAsync(ProductItem productItem)
        {
            #region Convert ProductItem to RecentTicket
            
            // The group type is resolved once so the new pair matches what the async reader
            // returns for stored entries.
            var productGroup = _productService.FindProductGroupType(productItem.ProductGroupId,
                productItem.TariffId, productItem.TariffVersion);

            var newRecentTicket = new RecentTicket(Guid.NewGuid())
            {
                User = CurrentUserEmail,
                ProductItem = productItem,
                DateAdded = _timeService.CurrentServerTime
            };

            var tupleRecentTicketWithProductGroup = new Tuple<ProductGroupType, RecentTicket>(productGroup, newRecentTicket);
            
            #endregion

            // Goes through the async reader, so the list written back below holds only the current
            // user's entries with a resolvable group type; all others are deleted from storage by
            // this write.
            var recentTicketsDatabaseEntries = await GetRecentTicketsAsync();

            // Doppelter Eintrag wenn der selbe Eintrag existiert.

            var recentTicketEntry = recentTicketsDatabaseEntries.FirstOrDefault(rt =>
                rt.Item2.ProductItem.GattungId == productItem.GattungId &&
                rt.Item2.ProductItem.ProductGroupId == productItem.ProductGroupId &&
                rt.Item2.ProductItem.PriceLevelId == productItem.PriceLevelId
            );

            // Same-entry test on gattung, product group and price level only, ignoring order
            // number, so a repurchase moves to the front instead of appearing twice.
            if (recentTicketEntry != null)
                recentTicketsDatabaseEntries.Remove(recentTicketEntry);

            recentTicketsDatabaseEntries.Insert(0, tupleRecentTicketWithProductGroup);

            // Es dürfen nur maximal N Tickets gespeichert werden

            if (recentTicketsDatabaseEntries.Count > GetNumberOfMaxRecentEntries())
            {
                // Only the last, oldest entry is removed, so the list shrinks by one per addition
                // if the maximum was lowered. With a maximum of 0 the new ticket itself is
                // removed: insert gives 1 entry, 1 > 0, last removed.
                int index = recentTicketsDatabaseEntries.Count;
                recentTicketsDatabaseEntries.RemoveAt(index - 1);
            }

            // The whole stored value is replaced by this list, converted back to database entries.
            await _keyValueDatabase.SetValuesAsync(
                RecentTicketsDbKey,
                recentTicketsDatabaseEntries.Select(r => r.Item2).Select(rt => RecentTicketDatabaseEntry.FromRecentTicket(rt)));
        }

        private int GetNumberOfMaxRecentEntries()
        {
            // Reads MaxEntries of the RecentTicket presentation group and uses 1 when
            // presentation, group or value is missing.
            return
                _productService.ProductPresentation?.Groups?.
                    FirstOrDefault(pg => pg.Type == ProductPresentationGroupType.RecentTicket)?.MaxEntries
                ?? 1;
        }
    }
}
