/*
 * Answers purchase-rule questions about ticket products from a ProductPresentation that holds
 * tariffs, each with products and validity parameters. The constructor stores its dependencies and
 * reads the filtered-product cache date from the database. It loads a presentation when the
 * content provider supplies one, and that load raises OnReloadTicketShop. Most lookups find the
 * tariff by id and the version resolved through GetPossibleTariffVersion, then a product by
 * GattungId and price level, with MatchingPriceLevels widening the match. Every lookup reads
 * ProductPresentation.Tariffs, so a presentation must be loaded before any of them is called.
 */
using Newtonsoft.Json;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
        /// <summary>
        /// Special GattungId used to identify "Pauschal" products
        /// </summary>
        public const string PauschalIdentifier = "PAUSCHAL";

        protected readonly IExtendedDatabase _db;

        protected readonly IAppLog _logger;

        /// <summary>
        /// Supplies CurrentServerTime, which turns month-based advance-purchase limits into day
        /// counts.
        /// </summary>
        protected readonly ITimeService _timeService;

        protected readonly IVasWebApi _vasWebApi;
        protected readonly ProductServiceConfig _productServiceConfig;

        protected readonly IStationCache _stationCache;

        public ProductService(IVasWebApi vasWebApi, IStationCache stationCache, IExtendedDatabase db, IAppLog logger, ITimeService timeService, ProductServiceConfig productServiceConfig, ProductPresentationContentProvider productPresentationContentProvider)
        {
            _vasWebApi = vasWebApi;
            _stationCache = stationCache;
            _db = db;
            _logger = logger;
            _timeService = timeService;
            _productServiceConfig = productServiceConfig;

            // Only the first FilteredProduct row is read, and its UpdateDate seeds
            // FilteredProductsCacheDatabaseUpdateDate; if no row comes back, the date stays null.
            var lastFilteredProduct = _db.SelectFirst<FilteredProduct>();

            FilteredProductsCacheDatabaseUpdateDate = lastFilteredProduct?.UpdateDate;

            // ProvideContents is a delegate and is called only when set; when it is null,
            // ProductPresentation stays null until ReloadProductPresentation is called.
            if (productPresentationContentProvider.ProvideContents != null)
            {
                ReloadProductPresentation(productPresentationContentProvider.ProvideContents());
            }

        }

        public ProductPresentation ProductPresentation { get; private set; }
        public List<PricedProduct> FullProductsList { get; protected set; }
        public DateTime? FilteredProductsCacheDatabaseUpdateDate { get; protected set; }

        /// <summary>
        /// Raised after every presentation reload and on each direct ReloadTicketShop call.
        /// </summary>
        public event EventHandler OnReloadTicketShop;

        public void ReloadProductPresentation(byte[] productPresentation)
        {
            // The parsed presentation replaces the old one before the event fires, so handlers
            // already see the new tariffs.
            ProductPresentation = new ProductPresentationProvider().Initialize(productPresentation);
            ReloadTicketShop();
        }

        public void ReloadTicketShop()
        {
            // With no subscribers, the null-conditional call simply does nothing.
            OnReloadTicketShop?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the incoming priced products that a presentation product in the assigned refs
        /// accepts. The output follows the order of refs, then presentation products, then input. A
        /// priced product appears once for each presentation product that accepts it, so it can
        /// appear more than once.
        /// </summary>
        public IEnumerable<PricedProduct> FilterPricedProducts(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion, IEnumerable<PricedProduct> products)
        {
            var validProducts = new List<PricedProduct>();

            // We must CHECK EACH product against the PricedProduct instances in all ProductPresentationProducts
            foreach (var assignedProduct in productGroupType.AssignedProductRefs)
            {
                // The tariff lookup here resolves the version through GetPossibleTariffVersion, like
                // the other lookups.
                var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
                // A ref matches a presentation product by its pricedProductId or by its gattungId,
                // whichever hits. xproducts is null only when no tariff with that id and resolved
                // version exists, and then the ref is skipped.
                var xproducts = currentTariff?.Products.Where(p => p.Id == assignedProduct.pricedProductId || p.GattungId == assignedProduct.gattungId);

                if (xproducts == null)
                {
                    continue;
                }

                foreach (var product in xproducts)
                {
                    foreach (var pricedProduct in products)
                    {
                        // The widened price levels come from the priced product's own Pv and
                        // Tariffversion, not from the tariffId argument, and are computed for
                        // every pair before the GattungId test.
                        var reducedMatchingPriceLevels = MatchingPriceLevels(product.PriceLevelId, pricedProduct.Pv, GetPossibleTariffVersion(pricedProduct.Pv, pricedProduct.Tariffversion));
                        // Compare PricedProducts with ProductPresentationProducts and return those that are in both lists
                        if (pricedProduct.IdentExternal == product.GattungId)
                        {
                            // A blank PriceLevelIdent accepts any presentation product with the
                            // same GattungId. Otherwise the level must equal the product's
                            // PriceLevelId or be among the matching levels. For example, a priced
                            // product with PriceLevelIdent "" and IdentExternal equal to the
                            // GattungId is kept.
                            if (string.IsNullOrWhiteSpace(pricedProduct.Price.PriceLevelIdent) || pricedProduct.Price.PriceLevelIdent == product.PriceLevelId || reducedMatchingPriceLevels.Contains(product.PriceLevelId))
                            {
                                validProducts.Add(pricedProduct);
                            }
                        }
                    }
                }
            }
            return validProducts;
        }

        public bool HasMaxPurchases(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)
        {
            // Each ref is reduced to its pricedProductId, or to its gattungId when that is null.
            var assignedProducts = productGroupType.AssignedProductRefs.Select(p => p.pricedProductId ?? p.gattungId).ToList();

            // If no tariff matches, the loop finds nothing and the method returns false.
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));

            foreach (var product in assignedProducts)
            {
                // A key is tried first as a product Id and then as a GattungId, so a ref whose
                // pricedProductId is not an Id can still match by gattung.
                var productGroup = currentTariff?.Products?.FirstOrDefault(p => p.Id == product) ?? currentTariff?.Products?.FirstOrDefault(p => p.GattungId == product);

                if (productGroup != null && productGroup.MaxNumPurchaseSpecified)
                {
                    // Returns on the first product whose limit is flagged as specified; the
                    // limit's value is not checked.
                    return true;
                }
            }

            return false;
        }

        public bool HasNumberOfEntitlements(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)
        {
            var assignedProducts = productGroupType.AssignedProductRefs.Select(p => p.pricedProductId ?? p.gattungId).ToList();

            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));

            foreach (var product in assignedProducts)
            {
                var productGroup = currentTariff?.Products?.FirstOrDefault(p => p.Id == product) ?? currentTariff?.Products?.FirstOrDefault(p => p.GattungId == product);

                // Same lookup as HasMaxPurchases, but it tests the NumEntitlementsSpecified flag
                // instead.
                if (productGroup != null && productGroup.NumEntitlementsSpecified)
                {
                    return true;
                }
            }

            return false;
        }

        public int GetNumberOfMaxPurchases(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            // A blank priceLevelId matches the first product with this GattungId; otherwise the
            // level must match exactly or via MatchingPriceLevels.
            var productGroup = currentTariff?.Products?.FirstOrDefault(pg => pg.GattungId == gattungId && (String.IsNullOrWhiteSpace(priceLevelId) || priceLevelId == pg.PriceLevelId || MatchingPriceLevels(pg.PriceLevelId, tariffId, tariffVersion).Contains(pg.PriceLevelId)));
            // 0 is returned when the tariff or product is missing and also when no limit is
            // specified, so callers cannot tell those cases from an explicit 0.
            return (productGroup != null) ? (productGroup.MaxNumPurchaseSpecified ? productGroup.MaxNumPurchase : 0) : 0;
        }

        public int GetNumberOfEntitlements(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            var productGroup = currentTariff?.Products?.FirstOrDefault(pg => pg.GattungId == gattungId && (String.IsNullOrWhiteSpace(priceLevelId) || priceLevelId == pg.PriceLevelId || MatchingPriceLevels(pg.PriceLevelId, tariffId, tariffVersion).Contains(pg.PriceLevelId)));
            // Same fallback as GetNumberOfMaxPurchases: 0 unless a product is found and
            // NumEntitlementsSpecified is set.
            return (productGroup != null) ? (productGroup.NumEntitlementsSpecified ? productGroup.NumEntitlements : 0) : 0;
        }

        public bool HasBuyingWithoutEntitlementActivationPossible(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            var productGroup = currentTariff?.Products?.FirstOrDefault(pg => pg.GattungId == gattungId && (String.IsNullOrWhiteSpace(priceLevelId) || priceLevelId == pg.PriceLevelId || MatchingPriceLevels(pg.PriceLevelId, tariffId, tariffVersion).Contains(pg.PriceLevelId)));
            // True only when entitlements are specified and the flag is both specified and set; if
            // any of these is missing, the answer is false.
            return productGroup != null && productGroup.NumEntitlementsSpecified && productGroup.BuyingWithoutEntitlementActivationPossibleSpecified && productGroup.BuyingWithoutEntitlementActivationPossible;
        }

        public TimeUnitType PurchaseInAdvanceSelectionUnit(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion, bool forReturnDateParameter = false)
        {
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            var product = currentTariff?.Products?.FirstOrDefault(p => p.GattungId == gattungId && (String.IsNullOrWhiteSpace(priceLevelId) || priceLevelId == p.PriceLevelId || MatchingPriceLevels(p.PriceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)));
            if (product != null)
            {
                // forReturnDateParameter switches to the return-leg validity of the same product.
                var validity = currentTariff.Parameters?.Validities?.FirstOrDefault(v => v.Id == (forReturnDateParameter ? product.ReturnValidityId : product.ValidityId));
                // Falls back to day when the validity, its PurchaseInAdvance or its RequestUnit is
                // missing.
                return validity?.PurchaseInAdvance?.RequestUnit ?? TimeUnitType.day;
            }

            // A missing tariff or product also yields day.
            return TimeUnitType.day;
        }

        public TimeUnitType? PurchaseInAdvanceMustStartAtBeginningOf(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion));
            // Unlike the other lookups, the price level must match exactly, with no blank wildcard
            // and no MatchingPriceLevels widening.
            var product = currentTariff?.Products?.FirstOrDefault(p => p.GattungId == gattungId && p.PriceLevelId == priceLevelId);
            if (product != null)
            {
                var validity = currentTariff.Parameters?.Validities?.FirstOrDefault(v => v.Id == product.ValidityId);
                // The unit is returned only when the request must start at the beginning of that
                // unit; otherwise the result is null.
                if (validity != null && validity.PurchaseInAdvance.RequestStartsOnFirst)
                {
                    return validity.PurchaseInAdvance.RequestUnit;
                }
            }

            return null;
        }

        /// <summary>
        /// There are two modes. With gattungId, priceLevelId and tariffId all non-null, it gives
        /// that product's limit; otherwise it gives the largest limit over every product of every
        /// tariff.
        /// </summary>
        public TimeSpan GetMaximumPurchaseInAdvance(string gattungId = null, string priceLevelId = null, string tariffId = null, DateTime? tariffVersion = null)
        {
            if (gattungId != null && priceLevelId != null && tariffId != null)
            {
                // The tariff is chosen by id alone, and tariffVersion is not used. An unknown id
                // falls back to the first tariff, and First throws when there are no tariffs.
                var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId) ?? ProductPresentation.Tariffs.First();
                // If no product matches, control falls through to the global maximum below instead
                // of failing.
                var distinctProduct = currentTariff.Products.FirstOrDefault(p => p.GattungId == gattungId && p.PriceLevelId == priceLevelId);
                if (distinctProduct != null)
                {
                    var validity = currentTariff.Parameters.Validities.FirstOrDefault(v => v.Id == distinctProduct.ValidityId);
                    if (validity != null)
                    {
                        switch (validity.PurchaseInAdvance.TimeUnit)
                        {
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.day:
                                // MaxCount is taken as whole days.
                                return new TimeSpan(validity.PurchaseInAdvance.MaxCount, 0, 0, 0);
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.week:
                                var daysWeek = validity.PurchaseInAdvance.MaxCount * 7;
                                return new TimeSpan(daysWeek, 0, 0, 0);
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.month:
                                // Months become the real day count from now. For example, 2 months
                                // from 15 March reach 15 May, which is 61 days, so the result
                                // depends on the current date.
                                var daysMonth = (_timeService.CurrentServerTime.AddMonths(validity.PurchaseInAdvance.MaxCount) - _timeService.CurrentServerTime).Days;
                                return new TimeSpan(daysMonth, 0, 0, 0);
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.hour:
                                // The three-argument TimeSpan constructor takes hours, minutes and
                                // seconds, so MaxCount is hours here and minutes in the next case.
                                return new TimeSpan(validity.PurchaseInAdvance.MaxCount, 0, 0);
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.minute:
                                return new TimeSpan(0, validity.PurchaseInAdvance.MaxCount, 0);
                        }
                    }

                    // Reached when the validity is missing or its time unit matches none of the
                    // five cases.
                    throw new ArgumentNullException("ValidityId " + distinctProduct.ValidityId + " not found");
                }
            }

            // Starts at zero, so it returns TimeSpan.Zero when no product has a matching validity.
            var maxValue = new TimeSpan();
            foreach (var tariff in ProductPresentation.Tariffs)
            {
                foreach (var product in tariff.Products)
                {
                    var val = tariff.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
                    if (val != null)
                    {
                        switch (val.PurchaseInAdvance.TimeUnit)
                        {
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.day:
                                // Day, week and month cases compare against maxValue.Days, which
                                // are whole days only. If an hour limit of 30 set the maximum to 1
                                // day 6 hours, a 1-day limit does not replace it, since 1 > 1 is
                                // false.
                                if (val.PurchaseInAdvance.MaxCount > maxValue.Days)
                                    maxValue = new TimeSpan(val.PurchaseInAdvance.MaxCount, 0, 0, 0);
                                break;
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.week:
                                var daysWeek = val.PurchaseInAdvance.MaxCount * 7;
                                if (daysWeek > maxValue.Days)
                                    maxValue = new TimeSpan(daysWeek, 0, 0, 0);
                                break;
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.month:
                                var daysMonth = (_timeService.CurrentServerTime.AddMonths(val.PurchaseInAdvance.MaxCount) - _timeService.CurrentServerTime).Days;
                                if (daysMonth > maxValue.Days)
                                    maxValue = new TimeSpan(daysMonth, 0, 0, 0);
                                break;
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.hour:
                                var maxHours = new TimeSpan(val.PurchaseInAdvance.MaxCount, 0, 0);
                                // Hour and minute cases compare full TimeSpans. An hour limit of
                                // 30 does not replace an earlier 2-day maximum, since 30 hours is
                                // less than 48.
                                if (maxHours > maxValue)
                                    maxValue = maxHours;
                                break;
                            case Ralranor.App.Module.PurchaseConfiguration.TimeUnitType.minute:
                                var maxMinutes = new TimeSpan(0, val.PurchaseInAdvance.MaxCount, 0);
                                if (maxMinutes > maxValue)
                                    maxValue = maxMinutes;
                                break;
                        }
                    }
                }
            }

            return maxValue;
        }
    }
}
