/*
 * Narrows priced products to those that fit the products assigned to product groups, and refreshes
 * a product item's price for its selected start date through the VAS web API product search. Both
 * parts look up tariffs in ProductPresentation by tariff id and version. The filter resolves each
 * assigned product reference and yields the matching input products. The price refresh builds a
 * ProductFilter, queries the anonymous or the user-bound search depending on the session, and
 * writes the first result's amount back into the same ProductItem.
 */
namespace Ralranor.App.Common.Services
{
    using Ralranor.App.Common.ProductPresentation;
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core;
    using Ralranor.App.Core.Logging;
    using Ralranor.App.Module.PurchaseConfiguration;
    using Ralranor.App.Module.Ticketing.ProductService;
    using Ralranor.App.Module.Ticketing.Stations;
    using Ralranor.App.Module.TicketingApp;
    using Ralranor.App.Module.VasWebApi;
    using Ralranor.App.Module.VasWebApi.Models;
    using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <inheritdoc/>
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Liefert die Preisprodukte, die zu den zugewiesenen Produkten der Produktgruppen passen.
        /// </summary>
        /// <returns>Die passenden Preisprodukte.</returns>
        private IEnumerable<PricedProduct> FilterPricedProductsForProductGroups(
            IEnumerable<(ProductGroupType productGroup, string tariffId, DateTime tariffVersion)> productFilter,
            IEnumerable<PricedProduct> products)
        {
            // Iteration is lazy and nothing is de-duplicated, so a product that fits several
            // groups or assigned references is yielded once per match.
            foreach (var productGroup in productFilter)
            {
                foreach (var assignedProduct in productGroup.productGroup.AssignedProductRefs)
                {
                    // The assigned id may match either a product's Id or its GattungId, and the
                    // first product in the tariff that matches wins; a missing tariff makes the
                    // whole lookup null.
                    var pricedproductRef = this.ProductPresentation.Tariffs
                        .FirstOrDefault(t => t.Id == productGroup.Item2 && t.Version == productGroup.Item3)
                        ?.Products
                        .FirstOrDefault(p => p.Id == assignedProduct.pricedProductId || p.GattungId == assignedProduct.pricedProductId);

                    if (pricedproductRef != null)
                    {
                        foreach (var product in products)
                        {
                            var matchingTariffs = this.GetPossibleTariffVersion(product.Pv, product.Tariffversion);
                            // Price levels that match the reference's PriceLevelId are derived
                            // from the product's Pv and the tariff versions possible for it, and
                            // are computed for every product before the ident check.
                            var matchingPriceLevelIds = this.MatchingPriceLevels(pricedproductRef.PriceLevelId, product.Pv, matchingTariffs);
                            // A product passes if its external ident equals the reference's
                            // GattungId and its price level ident is blank, equals the reference's
                            // price level, or that level is in the derived matching set.
                            if (product.IdentExternal == pricedproductRef.GattungId &&
                                (string.IsNullOrWhiteSpace(product.Price.PriceLevelIdent)
                                || product.Price.PriceLevelIdent == pricedproductRef.PriceLevelId || matchingPriceLevelIds.Contains(pricedproductRef.PriceLevelId)))
                            {
                                yield return product;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Aktualisiert den Preis des übergebenen ProductItem.
        /// </summary>
        /// <returns>Das aktualisierte ProductItem.</returns>
        public async Task<ProductItem> GetFilteredProductFromFutureDate(ProductItem productItem)
        {
            var selectedParameters = productItem.Parameters.Select(p => p.SelectedValue).FirstOrDefault(s => s is BeginParameter);
            // Without a BeginParameter selection, a GattungId or a PriceLevelId, the item is
            // returned unchanged.
            if (selectedParameters != null && !string.IsNullOrWhiteSpace(productItem.GattungId) && !string.IsNullOrWhiteSpace(productItem.PriceLevelId))
            {
                var beginParameter = selectedParameters as BeginParameter;
                var productPresentationTariff = this.ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == productItem.TariffVersion);
                // True only when the tariff's price level with this id has MatchType
                // StartOrEndDate; a missing tariff or level gives false.
                bool useHistoricalPrice = productPresentationTariff?.Parameters?.PriceLevels?.FirstOrDefault(p => p.MatchTypeSpecified && p.Id == productItem.PriceLevelId)?.MatchType == PriceLevelValueTypeMatchType.StartOrEndDate;

                var filter = new ProductFilter()
                {
                    ProductIdentsExternal = new List<string>() { productItem.GattungId },
                    PriceLevelIdentsExternal = useHistoricalPrice ? new List<string>() : new List<string> { productItem.PriceLevelId },
                    FsvTariffClassificationPvs = new List<string>() { productItem.TariffId },
                };

                // Both endpoints search at the selected begin date; having no session counts the
                // same as having no user.
                var products = this.TicketingService.Session?.User == null ?
                        await this._vasWebApi.ProductSearchApi.FilteredProductsAnonymous(beginParameter.SelectedDate, filter) :
                        await this._vasWebApi.ProductSearchApi.FilteredProducts(beginParameter.SelectedDate, filter);
                // Several results are only logged, and the first one is still used.
                if (products.Content != null && products.Content.Count() > 1)
                {
                    this._coreApp.AppLog.Error("Mehr als ein Produkt wurde gefunden");
                }

                var webApiProduct = products.Content?.FirstOrDefault();
                // With no content or no result the price becomes 0, for example when the search
                // finds nothing, and the item is then marked as not buyable or activatable.
                productItem.Price = webApiProduct?.Price.Amount ?? 0.0M;
                if (productItem.Price == 0.0M)
                {
                    productItem.CanBeBoughtOrActivated = false;
                }
            }

            return productItem;
        }
    }
}
