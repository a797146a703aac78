/*
 * Turns the loaded product presentation configuration (its tariffs, product groups and
 * presentation groups) into the lists the ticketing screens show. One method collects bundle
 * gattung ids across all tariffs. Another resolves a presentation group's product group references
 * and drops groups that have no usable price. A third sorts priced products into presentation
 * groups, checking purchase-not-allowed rules against a travel date. A fourth maps an on-screen
 * parameter type to the matching id of a priced product. All of them read the shared
 * ProductPresentation data, and tariff versions are resolved through GetPossibleTariffVersion.
 */
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ralranor.App.Core.Logging;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
        /// <summary>
        /// Gets Bundle Ticket Gattung Ids
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetBundleTicketGattungIds()
        {
            List<string> bundleTicketGattungIds = new List<string>();

            foreach (ProductPresentationTariff tariff in ProductPresentation.Tariffs)
            {
                // Only products whose entitlement count is set and above one count as bundles: a
                // product with NumEntitlements 3 is taken, while one with 1 or an unset count is
                // not.
                bundleTicketGattungIds.AddRange(tariff.Products.Where(p => p.NumEntitlementsSpecified && p.NumEntitlements > 1).Select(p => p.GattungId));
            }

            // The same gattung id can occur in several tariffs, so duplicates are removed before
            // returning.
            return bundleTicketGattungIds.Distinct();
        }

        #region Products

        /// <summary>
        /// Resolves each product group reference of the presentation group to a product group of
        /// its tariff, then drops groups whose assigned products all lack a price and have no
        /// MUST_MATCH alternative. The work is synchronous and is returned as an already completed
        /// task.
        /// </summary>
        public Task<IEnumerable<(ProductGroupType ProductGroup, string Tariff, DateTime TariffVersion)>> CreateProductPresentationProducts(ProductPresentationGroup productPresentationGroup)
        {
            var result = new List<(ProductGroupType ProductGroup, string Tariff, DateTime TariffVersion)>();

            if (productPresentationGroup.ProductGroupRefs != null)
            {
                foreach (var productGroupRef in productPresentationGroup.ProductGroupRefs)
                {
                    var tariff = productGroupRef.TariffId;
                    // The version is resolved against the current server time before the
                    // blank-tariff check, so it is computed even for references skipped below.
                    var tariffVersion = GetPossibleTariffVersion(tariff, _timeService.CurrentServerTime);

                    if (!string.IsNullOrWhiteSpace(tariff))
                    {
                        // Filter the Groups by Fare Family
                        var productGroupType = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariff)?.ProductGroups.FirstOrDefault(g => g.Id == productGroupRef.Value);

                        // The tariff is matched by Id only, so the first tariff with that id wins
                        // whatever its version; references whose group is not found are dropped
                        // without notice.
                        if (productGroupType != null)
                        {
                            result.Add((productGroupType, tariff, tariffVersion));
                        }
                    }
                }
            }

            var deletableItems = new List<(ProductGroupType productGroup, string tariff, DateTime tariffVersion)>();

            // Groups of type Item4 skip price pruning, so every resolved product group is kept for
            // them.
            if (productPresentationGroup.Type != ProductPresentationGroupType.Item4)
            {
                // remove any product group where non given product have price
                foreach ((ProductGroupType productGroupType, string tariff, DateTime tariffVersion) in result)
                {
                    // Only ordinary groups (no special type set) and special offers are pruned;
                    // groups with any other special type are always kept.
                    if (productGroupType.SpecialTypeSpecified == false || productGroupType.SpecialType == ProductGroupTypeSpecialType.SpecialOffer)
                    {
                        List<ProductRefType> list = productGroupType.AssignedProductRefs?.ToList();

                        bool hasSpecificProducts = false;
                        // True when every assigned reference lacks a price. An empty list gives 0
                        // == 0, so a group with an empty reference list is removed, while a null
                        // list leaves the group in place.
                        if (list != null && list.Count(assignedProductRef => !HasPrice(assignedProductRef.pricedProductId, assignedProductRef.gattungId, tariff, tariffVersion)) == list.Count)
                        {
                            hasSpecificProducts = true;
                        }

                        // we also need to check that there is no cheaper pricing
                        if (hasSpecificProducts)
                        {
                            var hasPricedAlternative = false;

                            // The two branches search differently: the cache path matches tariff
                            // id and version, falls back from priced product id to gattung id, and
                            // also needs an unpriced entry in FullProductsList; the other path
                            // matches tariff id and priced product id only.
                            if (_productServiceConfig.UseCacheDatabase)
                            {
                                ProductPresentationTariff productTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariff && t.Version == tariffVersion);

                                foreach (var assignedProductRef in list)
                                {
                                    // search for any assignedProduct
                                    PricedProductRefType assignedProduct = productTariff?.Products.FirstOrDefault(p => p.Id == assignedProductRef.pricedProductId) ??
                                        productTariff?.Products.FirstOrDefault(p => p.GattungId == assignedProductRef.gattungId);

                                    // search for a product with a lower pricelevel
                                    if (assignedProduct != null && FullProductsList != null)
                                    {
                                        // An alternative exists only when the gattung appears in
                                        // FullProductsList for this tariff without a price and the
                                        // assigned product's price level is MUST_MATCH; one such
                                        // product keeps the whole group.
                                        PricedProduct productReference = FullProductsList.FirstOrDefault(p => p.IdentExternal == assignedProduct.GattungId && p.Pv == tariff && p.Price == null);
                                        if (productReference != null)
                                        {
                                            PriceLevelValueType assignedPriceLevel = GetPriceLevel(assignedProduct.PriceLevelId, tariff, tariffVersion);
                                            if (assignedPriceLevel?.MatchTypeSpecified == true && assignedPriceLevel.MatchType == PriceLevelValueTypeMatchType.MUST_MATCH)
                                            {
                                                hasPricedAlternative = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (var assignedProductRef in list)
                                {
                                    // search for any assignedProduct
                                    PricedProductRefType assignedProduct = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariff)?.Products?.FirstOrDefault(p => p.Id == assignedProductRef.pricedProductId);

                                    // search for a product with a lower pricelevel
                                    if (assignedProduct != null)
                                    {
                                        PriceLevelValueType assignedPriceLevel = GetPriceLevel(assignedProduct.PriceLevelId, tariff, tariffVersion);
                                        if (assignedPriceLevel.MatchTypeSpecified && assignedPriceLevel.MatchType == PriceLevelValueTypeMatchType.MUST_MATCH)
                                        {
                                            hasPricedAlternative = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // No priced alternative was found, so the group is marked for removal;
                            // removal happens after the loop so the list being enumerated is not
                            // changed.
                            if (!hasPricedAlternative)
                            {
                                deletableItems.Add((productGroupType, tariff, tariffVersion));
                            }
                        }
                    }

                }
            }

            foreach ((ProductGroupType productGroup, string tariff, DateTime tariffVersion) item in deletableItems)
            {
                // List.Remove drops only the first equal tuple per call.
                result.Remove(item);
            }

            // The Where filter drops any further equal entries, for example a group referenced
            // twice by the same presentation group.
            return Task.FromResult(result.Where(item => !deletableItems.Contains(item)));
        }

        /// <summary>
        /// Returns presentation groups paired with the products that belong to them. Without a
        /// filter each visible group is returned with an empty list; with a filter each product is
        /// placed in the group found for its gattung, price level and tariff.
        /// </summary>
        public IEnumerable<(ProductPresentationGroup Group, List<PricedProduct> Products)> CreateProductPresentationGroups(IEnumerable<PricedProduct> productFilter = null, bool includeMultitrip = false, bool includeRecent = false, DateTime? travelDate = null)
        {
            var result = new List<(ProductPresentationGroup Group, List<PricedProduct> Products)>();

            // Visibility rule used in all three places below: Item5 and Item6 are always hidden,
            // Item1 only appears with includeRecent, and Item3 only with includeMultitrip.
            if (productFilter == null)
            {
                // no filter so we add all which are allowed
                IOrderedEnumerable<ProductPresentationGroup> allowedTypes = ProductPresentation.Groups.Where(g => g.Type != ProductPresentationGroupType.Item5 && g.Type != ProductPresentationGroupType.Item6 && (includeRecent || g.Type != ProductPresentationGroupType.Item1) && (includeMultitrip || g.Type != ProductPresentationGroupType.Item3)).OrderBy(g => g.Pos);
                foreach (ProductPresentationGroup item in allowedTypes)
                {
                    result.Add((item, new List<PricedProduct>()));
                }
            }
            else
            {
                foreach (PricedProduct product in productFilter)
                {
                    // The product group type is looked up from gattung, price level and tariff
                    // version, and its id then leads to the presentation group.
                    var productGroupType = FindProductGroupType(product.IdentExternal, product.Price.PriceLevelIdent, product.Pv,
                            GetPossibleTariffVersion(product.Pv, product.Tariffversion));
                    var group = productGroupType != null ? FindProductGroup(productGroupType.Id, product.Pv) : null;

                    if (group != null && group.Type != ProductPresentationGroupType.Item5 && group.Type != ProductPresentationGroupType.Item6 && (includeRecent || group.Type != ProductPresentationGroupType.Item1) && (includeMultitrip || group.Type != ProductPresentationGroupType.Item3))
                    {
                        var tariffVersion = GetPossibleTariffVersion(product.Pv, product.Tariffversion);
                        // When no tariff matches both id and version, the first configured tariff
                        // is used.
                        ProductPresentationTariff productTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == product.Pv && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

                        PricedProductRefType pricedProductRef = GetProductFromGattungPriceLevelId(product.IdentExternal, product.Price?.PriceLevelIdent, product.Pv, tariffVersion);
                        if (pricedProductRef != null)
                        {
                            ValidityValueType validity = productTariff.Parameters.Validities.FirstOrDefault<ValidityValueType>((val) =>
                                { return ((ParamValueType)val).Id == pricedProductRef.ValidityId; });

                            // Purchase restrictions are only evaluated when a travel date is given
                            // and the validity has any.
                            if (validity.PurchaseNotAllowed != null && travelDate.HasValue)
                            {
                                List<PreSellingRules> rules = new List<PreSellingRules>();
                                foreach (var pna in validity.PurchaseNotAllowed)
                                {
                                    PreSellingRules newRule = ProductPresentationConverter.ConvertPurchaseNotAllowed(pna);
                                    rules.Add(newRule);
                                }

                                if (rules.Count > 0)
                                {
                                    bool allow = true;
                                    foreach (var r in rules)
                                    {
                                        // A rule applies on every weekday when its weekday list is
                                        // empty, otherwise only on the listed days.
                                        if (r.NotAllowedWeekDays.Count == 0 || r.NotAllowedWeekDays.Contains(travelDate.Value.DayOfWeek))
                                        {
                                            DateTime from = r.NotAllowedFrom;
                                            DateTime to = r.NotAllowedTo;

                                            // A bound whose date part is the minimum date carries
                                            // only a time of day, so it is moved onto the travel
                                            // date: a 06:00 to 09:00 rule becomes 06:00 to 09:00
                                            // on the travel day, and a 07:30 travel time falls
                                            // inside it.
                                            if (r.NotAllowedFrom.Date == DateTime.MinValue)
                                            {
                                                from = new DateTime(travelDate.Value.Year, travelDate.Value.Month, travelDate.Value.Day, r.NotAllowedFrom.Hour, r.NotAllowedFrom.Minute, r.NotAllowedFrom.Second);
                                            }

                                            if (r.NotAllowedTo.Date == DateTime.MinValue)
                                            {
                                                to = new DateTime(travelDate.Value.Year, travelDate.Value.Month, travelDate.Value.Day, r.NotAllowedTo.Hour, r.NotAllowedTo.Minute, r.NotAllowedTo.Second);
                                            }


                                            // Both bounds are inclusive; a match stops checking
                                            // further rules.
                                            if (travelDate >= from && travelDate <= to)
                                            {
                                                allow = false;
                                                break;
                                            }
                                        }

                                        if (r.NotAllowedWeekDays.Contains(travelDate.Value.DayOfWeek))
                                        {
                                            allow = true;
                                        }
                                    }

                                    // This break leaves the loop over productFilter, so a blocked
                                    // product is not grouped and no later product in the filter is
                                    // processed either.
                                    if (!allow)
                                    {
                                        break;
                                    }
                                }
                            }

                        }

                        // Groups are keyed by title text. When no entry matches, FirstOrDefault
                        // returns the default tuple whose Group is null, which marks a new group.
                        if (result.FirstOrDefault(g => g.Group.Title.Value == group.Title.Value).Group == null)
                        {
                            result.Add((group, new List<PricedProduct> { product }));
                        }
                        else
                        {
                            // An existing entry with the same title receives the product, so
                            // products from groups sharing a title end up in one list.
                            result.FirstOrDefault(g => g.Group.Title.Value == group.Title.Value).Products.Add(product);
                        }
                    }
                }

                // Handle empty groups
                if (_productServiceConfig.ShowEmptyProductGroups)
                {
                    // Empty visible groups are appended after the filled ones in configuration
                    // order, not sorted by Pos.
                    foreach (ProductPresentationGroup group in ProductPresentation.Groups)
                    {
                        if (result.Select(pg => pg.Group).FirstOrDefault(g => g == group) == null && group.Type != ProductPresentationGroupType.Item5 && group.Type != ProductPresentationGroupType.Item6 && (includeRecent || group.Type != ProductPresentationGroupType.Item1) && (includeMultitrip || group.Type != ProductPresentationGroupType.Item3))
                        {
                            result.Add((group, new List<PricedProduct>()));
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Maps an on-screen parameter type to the id held by the priced product found for the
        /// gattung, price level, tariff and version; an empty string is returned when no product is
        /// found or the type has no case.
        /// </summary>
        public string GetParameterId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var pricedProduct = this.GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
            if (pricedProduct != null)
            {
                switch (type)
                {
                    case ParamOnScreenTypeType.validity:
                        return pricedProduct.ValidityId;
                    case ParamOnScreenTypeType.pricelevel:
                        // The price level id is the one passed in, not read from the product.
                        return priceLevelId;
                    case ParamOnScreenTypeType.tariffclass:
                        return pricedProduct.TariffClassId;
                    case ParamOnScreenTypeType.gattung:
                        return pricedProduct.GattungId;
                    case ParamOnScreenTypeType.serviceclass:
                        return pricedProduct.ServiceClassId;
                    case ParamOnScreenTypeType.reduction:
                        return pricedProduct.ReductionTypeId;
                    case ParamOnScreenTypeType.returnvalidity:
                        return pricedProduct.ReturnValidityId;
                    case ParamOnScreenTypeType.offentitlementreq:
                        {
                            // An unset flag yields an empty string; a set one yields its ToString
                            // text.
                            if (!pricedProduct.OffEntitlementRequiredSpecified)
                            {
                                return "";
                            }
                            else
                            {
                                return pricedProduct.OffEntitlementRequired.ToString();
                            }
                        }
                }
            }

            return "";
        }
        #endregion
    }
}
