/*
 * Recomputes stripes-ticket data on a product item: the stripes it costs and the credit stocks the
 * buyer could pay from, with one stock per currency the product group offers.
 * ReEvaluateStripesTicket first calls CalculateStripesTicket, which adds empty credit-stock
 * entries and prices the item from its related priced products or the cached full product list. If
 * any credit-stock entry is still incomplete, the list is rebuilt. For each currency it queries
 * the product search API and, for a signed-in session, the credit-stock API, with the cached
 * product list as the fallback for prices. The item is then validated by the common product
 * service and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Services;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using System.Runtime.CompilerServices;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Relies on the product presentation tariffs and the full product list held by the common
    /// product service.
    /// </summary>
    public class StripesTicketService : IStripesTicketService
    {
        private readonly ITimeService _timeService;
        private readonly ICommonProductService _productService;
        private readonly IVasWebApi _vasWebApi;
        private readonly ProductServiceConfig _productServiceConfig;

        public StripesTicketService(ProductServiceConfig productServiceConfig,
            ITimeService timeService, 
            ICommonProductService commonProductService, 
            IVasWebApi vasWebApi)
        {
            _timeService = timeService;
            _productService = commonProductService;
            _vasWebApi = vasWebApi;
            // The config is required because CalculateStripesTicket reads UseCacheDatabase from
            // it.
            _productServiceConfig = productServiceConfig ?? throw new ArgumentNullException(nameof(productServiceConfig));
        }

        /// <summary>
        /// The item comes back as given when the group type is null or the item is not a stripes
        /// ticket. Otherwise it is changed in place and then replaced by the validated item.
        /// </summary>
        public async Task<ProductItem> ReEvaluateStripesTicket(ProductGroupType productGroupType,
            ProductItem productItem)
        {
            if(productGroupType != null)
            {
                if (productItem.IsStripesTicket)
                {
                    // Matches the tariff by id only and falls back to the first tariff; First
                    // throws if the presentation has no tariffs. Its GuthabenProdukte give the
                    // charging product id for each currency.
                    var currentTariff = _productService.ProductPresentation.Tariffs
                        .FirstOrDefault(t => t.Id == productItem.TariffId) ?? _productService.ProductPresentation.Tariffs.First();

                    // Runs before the completeness check, so PossibleCreditStock already holds
                    // placeholders. These have no amounts, so a freshly seeded list is always
                    // rebuilt below.
                    productItem = CalculateStripesTicket(productGroupType, productItem);

                    // Rebuild when the list is missing or empty, or when any entry lacks its stock
                    // amount, charge price or stripe count. A list fully filled by an earlier call
                    // is kept.
                    if (productItem.PossibleCreditStock == null || productItem.PossibleCreditStock.Count == 0 || productItem.PossibleCreditStock.Count(c =>
                    {
                        return c.AmountCreditStock == null || c.PriceChargeProduct == null || c.AmountOfStripesEarnedWithPurchase == null;
                    }) > 0)
                    {
                        var possibleCreditStock = new List<CreditStockValue>();

                        productItem.PossibleCreditStock = new List<CreditStockValue>();
                        // Each distinct currency string from the group's assigned product refs is
                        // handled once, in order of first appearance.
                        var currencyOptions = productGroupType.AssignedProductRefs?.Select(ap => ap.currency)?.Distinct();

                        foreach (var currency in currencyOptions)
                        {
                            // A currency string that does not parse as Currencies is skipped and
                            // gets no entry.
                            if (Enum.TryParse(currency, out Currencies parsedCurrency))
                            { 
                                var creditStockRequest = new GetCreditStockRequestModel { Currency = parsedCurrency };
                                // Null when the tariff lists no credit product in this currency.
                                string chargingProductGattungId = currentTariff.GuthabenProdukte.FirstOrDefault(g => g.Currency == currency)?.Gattung;
                                var pricedFilter = new ProductFilter
                                {
                                    PriceLevelIdentsExternal = new List<string>(),
                                    ProductIdentsExternal = new List<string> { chargingProductGattungId },
                                    FsvTariffClassificationPvs = new List<string> { currentTariff.Id },
                                    GetFlatProducts = false,
                                };

                                // Sessions with a credentials email use the authenticated search
                                // and all others use the anonymous one. Both searches are run at
                                // the current server time.
                                var flatProductsTask = _vasWebApi.Session?.Credentials?.Email != null ?
                                                            _vasWebApi.ProductSearchApi.FilteredProducts(_timeService.CurrentServerTime, pricedFilter) :
                                                            _vasWebApi.ProductSearchApi.FilteredProductsAnonymous(_timeService.CurrentServerTime, pricedFilter);

                                IEnumerable<Task> apiMethodTasks = new List<Task>() { flatProductsTask };

                                // Stays null for anonymous sessions, so AmountCreditStock is null
                                // for them below.
                                Task<WebApiResponse<CreditStockResponseModel, VasWebApiError>> getCreditStockApiTask = null;

                                if (_vasWebApi.Session?.Credentials?.Email != null)
                                {
                                    getCreditStockApiTask = _vasWebApi.GetCreditStock(creditStockRequest);
                                    apiMethodTasks = apiMethodTasks.Append(getCreditStockApiTask);
                                }

                                // The search and the credit-stock call run at the same time.
                                // Awaiting both here means the .Result reads below do not block.
                                await Task.WhenAll(apiMethodTasks);

                                // An entry is added only when the charging product appears in a
                                // successful search result or in the cached full product list.
                                if ((flatProductsTask.Result.Success && flatProductsTask.Result.Content.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId) != null) ||
                                    _productService.FullProductsList.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId) != null)
                                {
                                    // Prefers the product from the search result and falls back to
                                    // the cached list when the search did not return it.
                                    var chargingProduct = flatProductsTask.Result?.Content?.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId)
                                        ?? _productService.FullProductsList.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId);

                                    // Prices come from the search result when the search
                                    // succeeded, and from the cached list otherwise.
                                    var prices = flatProductsTask.Result.Success ?
                                                    flatProductsTask.Result.Content.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId)?.Prices :
                                                    _productService.FullProductsList.FirstOrDefault(p => p.IdentExternal == chargingProductGattungId)?.Prices;

                                    // The Eur price becomes the charge price and the price in the
                                    // parsed currency becomes the stripe count. For example,
                                    // prices of 10 in Eur and 12 in the ride currency give
                                    // PriceChargeProduct 10 and AmountOfStripesEarnedWithPurchase
                                    // 12.
                                    possibleCreditStock.Add(new CreditStockValue
                                    {
                                        AmountCreditStock = getCreditStockApiTask?.Result?.Content?.CreditStockValue,
                                        Currency = currency,
                                        ChargingProduct = chargingProduct,
                                        PriceChargeProduct = prices?.FirstOrDefault(p => p.Currency == Currencies.Eur)?.Amount,
                                        AmountOfStripesEarnedWithPurchase = prices?.FirstOrDefault(p => p.Currency == parsedCurrency)?.Amount
                                    });
                                }
                            }
                        }

                        // Replaces the list cleared above. Only currencies whose charging product
                        // was found end up here.
                        productItem.PossibleCreditStock = possibleCreditStock;
                    }

                    // Picks the entry whose currency matches the assigned ref for this item's
                    // ProductRefId, or null if there is none.
                    productItem.CurrentCreditStock = productItem.PossibleCreditStock?.FirstOrDefault(c => c.Currency == productGroupType.AssignedProductRefs?.FirstOrDefault(ap => ap.pricedProductId == productItem.ProductRefId)?.currency);

                    // Validation gets the item's related priced products, which may be null, and
                    // its result replaces the item.
                    productItem = await _productService.Validate(productItem, productItem.ProductRelationContainer?.PricedProducts);
                            
                }
            }

            return productItem;
        }

        /// <summary>
        /// Sets AmountOfStripesNeededForPurchase from a priced product that matches the item's
        /// GattungId, price level and ride currency. Leaves it unchanged when no assigned ref
        /// matches the item.
        /// </summary>
        private ProductItem CalculateStripesTicket(ProductGroupType productGroupType,
            ProductItem productItem)
        {
            // Price levels counted as equal to the item's level for this tariff and version, used
            // by the match below.
            var matchingPriceLevels = _productService.MatchingPriceLevels(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);

            var currentTariff = _productService.ProductPresentation.Tariffs
                .FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == productItem.TariffVersion) ?? _productService.ProductPresentation.Tariffs.First();

            // Placeholders carry only Currency, so CurrentCreditStock can be chosen before any
            // prices are known. Existing entries are left as they are.
            if (productItem.PossibleCreditStock == null || productItem.PossibleCreditStock.Count == 0)
            {
                var currencyOptions = productGroupType.AssignedProductRefs?.Select(ap => ap.currency)?.Distinct();

                productItem.PossibleCreditStock = currencyOptions.Select(c => new CreditStockValue { Currency = c }).ToList();
            }

            // Ties the item to its ride currency through the ref whose pricedProductId equals
            // ProductRefId.
            var assignedProductRef = productGroupType.AssignedProductRefs.FirstOrDefault(ap => ap.pricedProductId == productItem.ProductRefId);
            
            if (assignedProductRef != null)
            {
                productItem.CurrentCreditStock = productItem.PossibleCreditStock?.FirstOrDefault(c => c.Currency == assignedProductRef.currency);

                IEnumerable<PricedProduct> pricedProducts = null;

                // Uses the item's own related products when there are any. Otherwise it uses the
                // cached full list, but only if the cache database is enabled. With neither,
                // nothing can match and the amount becomes 0.
                if (productItem.ProductRelationContainer?.PricedProducts?.Count() > 0)
                {
                    pricedProducts = productItem.ProductRelationContainer?.PricedProducts;
                }
                else if (_productServiceConfig.UseCacheDatabase)
                {
                    pricedProducts = _productService.FullProductsList;
                }

                // Takes the first matching product, so the order of the source list decides
                // between several matches.
                var chargingProduct = pricedProducts?.FirstOrDefault(p =>
                {
                    // A priced product matches when its price level is empty, equals the item's
                    // level, or, for an item at a matching level, is among the matching levels.
                    // Its price must also be in the current ride currency.
                    return p.IdentExternal == productItem.GattungId
                        && (string.IsNullOrWhiteSpace(p.Price?.PriceLevelIdent)
                            || p.Price.PriceLevelIdent == productItem.PriceLevelId
                            || (matchingPriceLevels.Contains(productItem.PriceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent)))
                        && Enum.TryParse(productItem.CurrentCreditStock?.Currency, out Currencies parsedCurrency)
                        && p.Price?.Currency == parsedCurrency;
                });

                // Truncates the price toward zero to get a whole stripe count, so 3.9 gives 3. No
                // match gives 0, and an amount beyond the Int32 range throws.
                productItem.AmountOfStripesNeededForPurchase = decimal.ToInt32(chargingProduct?.Price?.Amount ?? default(decimal));
            }
            
            return productItem;
        }
    }

    
}
