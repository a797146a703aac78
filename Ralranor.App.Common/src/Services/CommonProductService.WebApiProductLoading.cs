/*
 * Fetches the priced product catalogue from the ticketing web API one tariff at a time and keeps a
 * database-backed copy of it in FullProductsList. For each tariff, product ids are split into
 * match-type products, stripe-charging products and the remaining flat products, and each group
 * gets its own request. A request is user-bound when the session has a user and anonymous
 * otherwise. All requests run concurrently, their successful contents are merged, and products
 * lacking a Price are dropped. The caching method first fills FullProductsList from the stored
 * JSON row, then replaces the list and the row when the remote load yields products. The tariff id
 * helpers pick tariffs from ProductPresentation by product id, by price-level match type or by the
 * presence of GuthabenProdukte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Models;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Builds up to three requests per tariff, awaits them together and returns the merged
        /// products without changing any state, so the caller decides whether to keep them.
        /// </summary>
        public async Task<LoadFilteredProductsResult> LoadFilteredProductsFromWebApiWithResult(bool successForAllRequestsNeeded = false)
        {
            // Captured once so that every request and the result's UpdateDate use the same moment,
            // taken before any request starts.
            var now = _timeService.CurrentServerTime;
            var usesOnlyPauschalTariffTypeShop = _productServiceConfig.UsesTicketShopWithOnlyPauschalTickets;

            var pricedProductTaskList = new List<Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>>>();

            // With the default flags this yields each tariff that has at least one product, once
            // per id.
            var tariffIds = GetAllTariffIds();
            foreach (var tarifId in tariffIds)
            {
                var paymentGattungIds = GetAllGattungIds(now, false, false, false, tarifId);
                if (usesOnlyPauschalTariffTypeShop)
                {
                    // In a shop with only Pauschal tariff types, the ids are recomputed with the
                    // first flag set, and this set replaces the unflagged one.
                    paymentGattungIds = GetAllGattungIds(now, usesOnlyPauschalTariffTypeShop, false, false, tarifId);
                }
                var onlyAllMatchTypeGattungsIdsForTariff = GetAllGattungIds(now, false, true, false, tarifId);
                var onlyStripesChargingProducts = GetAllGattungIds(now, false, false, true, tarifId);

                // Match-type products are requested without prices and without flat products,
                // restricted to the current tariff and with no price levels.
                if (onlyAllMatchTypeGattungsIdsForTariff.Any())
                {
                    var filteredAllProductsFilter = new ProductFilter
                    {
                        PriceLevelIdentsExternal = new List<string>(),
                        ProductIdentsExternal = onlyAllMatchTypeGattungsIdsForTariff,
                        FsvTariffClassificationPvs = new List<string>() {tarifId},
                        GetFlatProducts = false
                    };

                    // A signed-in session user selects the user-bound call with a null last
                    // argument; otherwise the anonymous variant is used. The same choice is made
                    // for each request below.
                    var onlyAllMatchTypeTariffTask =
                        TicketingService?.Session?.User != null
                            ? _vasWebApi.ProductSearchApi.ProductsWithoutPrices(now, filteredAllProductsFilter, null)
                            : _vasWebApi.ProductSearchApi.ProductsWithoutPricesAnonymous(now, filteredAllProductsFilter);
                    pricedProductTaskList.Add(onlyAllMatchTypeTariffTask);
                }


                if (onlyStripesChargingProducts.Any())
                {
                    // The tariff list here holds every tariff with GuthabenProdukte, not just
                    // tarifId, so each time this request is issued it covers all such tariffs.
                    var onlyStripesChargingTariff = GetAllTariffIds(false, false, true);
                    var filteredStripeChargingProductsFilter = new ProductFilter
                    {
                        PriceLevelIdentsExternal = new List<string>(),
                        ProductIdentsExternal = onlyStripesChargingProducts,
                        FsvTariffClassificationPvs = onlyStripesChargingTariff,
                        GetFlatProducts = false
                    };

                    var onlyStripesChargingProductsTask =
                        TicketingService?.Session?.User != null
                            ? _vasWebApi.ProductSearchApi.FilteredProducts(now, filteredStripeChargingProductsFilter, null)
                            : _vasWebApi.ProductSearchApi.FilteredProductsAnonymous(now, filteredStripeChargingProductsFilter);

                    pricedProductTaskList.Add(onlyStripesChargingProductsTask);
                }

                // The remaining payment ids go to the flat request, minus those already requested
                // above. Example: payment ids A, B and C, with match-type B and stripe-charging C,
                // leave only A.
                var payPackagesGattungIds = paymentGattungIds.Where(g => onlyAllMatchTypeGattungsIdsForTariff.FirstOrDefault(p => g == p) == null && onlyStripesChargingProducts.FirstOrDefault(p => g == p) == null).ToList();
                if (payPackagesGattungIds.Any())
                {
                    // Price levels are limited to the tariff's own levels, except in a
                    // Pauschal-only shop, where an empty list is sent. GetFlatProducts is true
                    // only for this request.
                    var filter = new ProductFilter
                    {
                        PriceLevelIdentsExternal = !usesOnlyPauschalTariffTypeShop ? GetAllPriceLevelIds(now, tarifId) : new List<string>(),
                        ProductIdentsExternal = payPackagesGattungIds,
                        FsvTariffClassificationPvs = new List<string>() {tarifId},
                        GetFlatProducts = true
                    };

                    var flatProductTask =
                        TicketingService?.Session?.User != null
                            ? _vasWebApi.ProductSearchApi.FilteredProducts(now, filter, null)
                            : _vasWebApi.ProductSearchApi.FilteredProductsAnonymous(now, filter);

                    pricedProductTaskList.Add(flatProductTask);
                }
            }

            //auf alle Products-Tasks warten
            await Task.WhenAll(pricedProductTaskList);

            //Ergebnisse prüfen
            var successForAllRequests = successForAllRequestsNeeded && pricedProductTaskList.All(t => t.Result.Success) ||
                                        !successForAllRequestsNeeded && pricedProductTaskList.Any(t => t.Result.Success);

            // Only successful responses contribute; a faulted task would already have made the
            // WhenAll await throw. The query is deferred, so the counts below and the caller each
            // enumerate it again.
            var products = pricedProductTaskList.Where(t => t.Result.Success).SelectMany(t => t.Result.Content);

            var unfilteredProductCount = products.Count();
            // Products with a null Price are dropped from every request's content alike. The
            // warning reports how many, e.g. 10 products of which 2 have no price log 2.
            products = products.Where(p => p.Price != null);
            var filteredProductCount = products.Count();
            if (filteredProductCount < unfilteredProductCount)
            {
                var mistakes = unfilteredProductCount - filteredProductCount;
                _coreApp.AppLog.Warning($"ProductService - LoadFilteredProductsFromWebApi -> {mistakes} Produkte bei denen das Price-Objekt null war");
            }

            // With successForAllRequestsNeeded set, every request must succeed; otherwise one
            // success is enough. Three requests with one failure therefore give false and true
            // respectively. With no requests at all, All is true but Any is false.
            return new LoadFilteredProductsResult {Success = successForAllRequests, UpdateDate = now, Products = products};
        }


        /// <summary>
        /// Keeps FullProductsList and a stored FilteredProduct row in step with the web API.
        /// Returns true and raises ProductsLoadedFromWebApi when it ends with products to use,
        /// whether they came from the remote load or were already there.
        /// </summary>
        public async Task<bool> LoadFilteredProductsFromWebApi()
        {
            // Without the cache database nothing is loaded and no event is raised, even if
            // FullProductsList already holds products.
            if (!_productServiceConfig.UseCacheDatabase)
            {
                return false;
            }

            _logger.Verbose($"Loading Filtered Products...");

            // Only the first stored row is read. Its JSON fills FullProductsList before the remote
            // call, so the cached list is usable even when the web API fails.
            var filteredProductsDb = await _db.SelectFirstAsync<FilteredProduct>();
            if (filteredProductsDb != null)
            {
                //DB hat Daten, die direkt im Cache landen können
                FullProductsList = JsonConvert.DeserializeObject<List<PricedProduct>>(filteredProductsDb.PricedProductsListJson);
            }
            else
            {
                _logger.Verbose($"Keine PricedProducts hinterlegt");
            }

            // Called with the default, where one successful request is enough to count as success.
            var remoteResult = await LoadFilteredProductsFromWebApiWithResult();
            if (remoteResult.Success && remoteResult.Products != null && remoteResult.Products.Any())
            {
                // The serialized JSON is compared with the stored JSON to decide whether the
                // in-memory list needs replacing.
                var resultJson = JsonConvert.SerializeObject(remoteResult.Products);

                //Cache updaten
                if (filteredProductsDb == null || resultJson != filteredProductsDb.PricedProductsListJson)
                {
                    // ToList runs the deferred product query once more and materializes it.
                    FullProductsList = remoteResult.Products.ToList();
                    _logger.Verbose($"Neue PricedProducts eingefügt");
                }

                //DB löschen
                if (filteredProductsDb != null && !string.IsNullOrWhiteSpace(resultJson))
                {
                    // When a row existed, the old rows are deleted and a new one is inserted even
                    // if the JSON is unchanged, which refreshes the stored update date.
                    await ((IDatabase)_db).DeleteAllAsync<FilteredProduct>();
                    _logger.Verbose($"Alte PricedProducts gelöscht");
                }

                //neue DB-Einträge schreiben
                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    var updateDate = _timeService.CurrentServerTime;

                    // The server time at the moment of writing is stored, not the UpdateDate from
                    // the remote result.
                    FilteredProductsCacheDatabaseUpdateDate = updateDate;
                    await _db.InsertAsync(new FilteredProduct {UpdateDate = updateDate, PricedProductsListJson = resultJson});
                }

                ProductsLoadedFromWebApi?.Invoke(this, new EventArgs());

                return true;
            }

            // Fallback after a failed or empty remote load: a list from the database row or an
            // earlier call still counts as loaded. A null list compares as false.
            if (FullProductsList?.Count > 0)
            {
                ProductsLoadedFromWebApi?.Invoke(this, new EventArgs());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects tariffs with at least one product whose GattungId is in gattungsIds. The break
        /// stops after the first match, and the Contains check keeps tariff ids unique.
        /// </summary>
        private List<string> GetAllTariffIds(List<string> gattungsIds)
        {
            //Produktklassifikationen holen
            var tarifIds = new List<string>();
            foreach (var tarif in ProductPresentation.Tariffs)
            {
                foreach (var product in tarif.Products)
                {
                    if (!tarifIds.Contains(tarif.Id) && gattungsIds.Contains(product.GattungId) && !tarifIds.Contains(tarif.Id))
                    {
                        tarifIds.Add(tarif.Id);
                        break;
                    }
                }
            }

            return tarifIds;
        }

        /// <summary>
        /// Selects tariff ids from ProductPresentation.Tariffs by flag.
        /// onlyStripeTicketsChargingProducts takes precedence over the other two, and with no flags
        /// every tariff with at least one product is returned.
        /// </summary>
        private IEnumerable<string> GetAllTariffIds(bool onlyPauschalMatchTypeTickets = false, bool onlyAllMatchTypeTickets = false, bool onlyStripeTicketsChargingProducts = false)
        {
            //Produktklassifikationen holen
            var tariffIds = new List<string>();

            // Products are not inspected here; any tariff whose GuthabenProdukte is non-null is
            // taken.
            if (onlyStripeTicketsChargingProducts)
            {
                foreach (var tariff in ProductPresentation.Tariffs.Where(t => t.GuthabenProdukte != null))
                {
                    if (!tariffIds.Contains(tariff.Id))
                    {
                        tariffIds.Add(tariff.Id);
                    }
                }
            }
            else
            {
                foreach (var tariff in ProductPresentation.Tariffs)
                {
                    foreach (var product in tariff.Products)
                    {
                        if (!tariffIds.Contains(tariff.Id))
                        {
                            // Each branch breaks after adding, so a tariff is added at most once
                            // and its later products are skipped.
                            if (!onlyPauschalMatchTypeTickets && !onlyAllMatchTypeTickets)
                            {
                                tariffIds.Add(tariff.Id);
                                break;
                            }

                            // A tariff qualifies when any product has no PriceLevelId, or has one
                            // whose price level, looked up by tariff id and version, specifies the
                            // uniqueMatch type. A price level that is missing or has no specified
                            // match type does not qualify.
                            if (onlyPauschalMatchTypeTickets)
                            {
                                if (!string.IsNullOrWhiteSpace(product.PriceLevelId))
                                {
                                    var priceLevel = GetPriceLevel(product.PriceLevelId, tariff.Id, tariff.Version);
                                    if (priceLevel != null && priceLevel.MatchTypeSpecified &&
                                        priceLevel.MatchType == PriceLevelValueTypeMatchType.uniqueMatch)
                                    {
                                        tariffIds.Add(tariff.Id);
                                        break;
                                    }
                                }
                                else
                                {
                                    tariffIds.Add(tariff.Id);
                                    break;
                                }
                            }

                            // The same rule applies with the match type. When both flags are set,
                            // a product that fails the first check can still qualify the tariff
                            // here.
                            if (onlyAllMatchTypeTickets)
                            {
                                if (!string.IsNullOrWhiteSpace(product.PriceLevelId))
                                {
                                    var priceLevel = GetPriceLevel(product.PriceLevelId, tariff.Id, tariff.Version);
                                    if (priceLevel != null && priceLevel.MatchTypeSpecified &&
                                        priceLevel.MatchType == PriceLevelValueTypeMatchType.match)
                                    {
                                        tariffIds.Add(tariff.Id);
                                        break;
                                    }
                                }
                                else
                                {
                                    tariffIds.Add(tariff.Id);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Tariffs without products never appear, except through the GuthabenProdukte branch.
            return tariffIds;
        }
    }
}
