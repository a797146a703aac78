using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {

        #region CommonProductAPI ProductServiceAppExtension Methode

        /// <summary>
        /// Returns the tariff products matching the ticket, limited to those assigned to the
        /// ticket's product group.
        /// </summary>
        public async Task<IEnumerable<ProductParameterApp>> GetFilteredProductTariffParameterByProduct(ProductItem productItem, ContextKey currentContext = null)
        {

            var tariffs = await LoadTariffs().ConfigureAwait(false);

            // If no tariff has the ticket's TariffId, no product is returned.
            var ppTariff = tariffs.FirstOrDefault(t => t.Id == productItem.TariffId);
            if (ppTariff == null)
            {
                return Enumerable.Empty<ProductParameterApp>();
            }

            var productGroupType = await GetProductGroupTypeAsync(productItem.TariffId).ConfigureAwait(false);


            var productIds = FindProductIds(productItem);

            // An empty or whitespace id on the ticket disables that filter, so a sparse ticket can
            // match many products.
            var products = ppTariff.Products
                .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                .Where(p => String.IsNullOrWhiteSpace(productIds.PriceLevelId) || p.PriceLevelId == productIds.PriceLevelId || MatchingPriceLevels(productIds.PriceLevelId, productItem.TariffId, productItem.TariffVersion).Contains(p.PriceLevelId))
                .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                .Where(p => String.IsNullOrWhiteSpace(productItem?.GattungId) || p.GattungId == productItem.GattungId)
                .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                //Nur die reductionType des zu suchenden Produktes oder exakt den null Wert prüfen. Wenn es sowohl das Produkt mit dem exakten ReductionType (z.B. Kind gibt) und ein wertbleiches Produkt mit null, soll der exakte Wert genommen werden und nicht zwei Produkte gefunden werden.
                .Where(p => String.IsNullOrWhiteSpace(productIds.ReductionId) || p.ReductionTypeId == productIds.ReductionId ||
                (ppTariff.Parameters.ReductionTypes.Where< ReductionTypeValueType>(rt => rt.DefaultSpecified && rt.Default && rt.Id == productIds.ReductionId)?.FirstOrDefault() != null && p.ReductionTypeId == null)
                );

            // remove own products use assigned (short text)
            var productRefs = productGroupType.AssignedProductRefs.Select(p => p.pricedProductId).Where(pRef => pRef != null);

            // if no assigned products in productgroup, search all products with gattung id
            if (!productRefs.Any())
            {
                // Only reached when no assigned ref carries a pricedProductId, so each ref's
                // gattungId selects all tariff products of that gattung.
                foreach (var gattungId in productGroupType.AssignedProductRefs.Select(p => p.gattungId))
                {
                    productRefs = productRefs.Concat(ppTariff.Products.Where(p => p.GattungId == gattungId).Select(t => t.Id));
                }
                productRefs = productRefs.Distinct();
            }


            // With no assigned priced product ids and no matching gattung products, productRefs is
            // empty and no product is returned.
            products = products.Where(p => productRefs.Contains(p.Id));

            // More than one match is logged but not treated as a failure; all matches are still
            // returned.
            if (products.Count() > 1)
            {
                _coreApp.AppLog.Error("Mehr als ein Produkt gefunden GattungId:" + productIds.GattungsId + " PriceLevelId:" + productIds.PriceLevelId + " ValidityId:" + productIds.ValidityId + " TariffClassId:" + productIds.TariffClassId + " ServiceClassId:" + productIds.ServiceClassId + " ReductionId:" + productIds.ReductionId);
            }

            // The query is lazy: every enumeration, including the Count above and whatever the
            // caller does, re-runs all filters and the MatchingPriceLevels calls.
            return products;
        }
        #endregion
    }
}
