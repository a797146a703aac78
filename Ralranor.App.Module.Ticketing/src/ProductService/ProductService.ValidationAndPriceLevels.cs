/*
 * Answers product questions for a tariff given by id and version by reading the tariffs, products,
 * groups and price levels held in ProductPresentation. Price-level matching ties the methods
 * together: MatchingPriceLevels lists the levels that accept a requested level id, and the product
 * lookup, validation, group search and parameter selection all accept a product whose level is
 * blank in the request, equal to it, or among those matches. GetPossibleParameter joins two
 * sources, the parameters of the product's group and those of its price level, and lets the price
 * level replace or extend the group's list. Some lookups need an exact id and version and yield
 * null or false otherwise, while FindProductGroupType, MatchingPriceLevels and GetPriceLevel fall
 * back to the first tariff. Nothing here writes state.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
        /// <summary>
        /// Checks the number of possible passengers and if named passengers are necessarily required
        /// </summary>
        /// <param name="gattungsId">The gattungs id.</param>
        /// <param name="priceLevelId">The price level id.</param>
        /// <param name="tariffId">The tariff id.</param>
        /// <param name="tariffVersion">The tariff version.</param>
        /// <returns></returns>
        public (int, bool) NumberOfPassengers(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // Stays (0, false) when no product or no named-passenger data is found, so callers get
            // the same answer for "unknown" and "zero passengers, fewer not allowed".
            var result = (0, false);
            // The first product of the gattung whose price level is blank in the request, equal to
            // it or among its matching levels is used.
            var productRef = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
            if (productRef != null && productRef.NamedPassengers != null)
            {
                result.Item1 = productRef.NamedPassengers.Value;
                result.Item2 = productRef.NamedPassengers.allowLess;
            }
            return result;
        }


        /// <summary>
        /// Get all params, that has to be on screen according to product selection.
        /// 
        /// 1. For product params: iterate product groups.
        ///         Each group has a list of params, which should be displayed and commands, which will be in this start mask additionally.   
        /// 2. For pirce level: get params, which should be displayed according to priceLevel.
        ///         Again, there is a list of params, but no commands in this case
        /// 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="gattungsId"></param>
        /// <param name="priceLevelId"></param>
        /// <param name="tariffId"></param>
        /// <param name="tariffVersion"></param>
        /// <returns></returns>
        public IEnumerable<IProductParameter> GetPossibleParameter(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var possibleParams = new List<IProductParameter>();
            // Group types are searched in the requested tariff or, failing that, the first tariff;
            // null skips the whole group part and leaves only price-level parameters.
            var productGroupType = FindProductGroupType(gattungsId, priceLevelId, tariffId, tariffVersion);

            
            if (productGroupType != null)
            {
                // The group is found by a reference equal to the group type id and the tariff id;
                // the tariff version plays no part here.
                var productGroup = FindProductGroup(productGroupType.Id, tariffId);
                if (productGroup != null)
                {
                    var paramsDef = productGroup.ParamsToDisplay;
                    if (paramsDef != null)
                    {
                        // Only the first screen definition of the requested type is read; any
                        // further entry of the same type is ignored.
                        var paramsOnScreen = paramsDef.Product.Where(p => p.type == type).FirstOrDefault();

                        if (paramsOnScreen != null && paramsOnScreen.ressource != null)
                        {
                            foreach (var pressource in paramsOnScreen.ressource)
                            {
                                // Only named resources lead to a parameter; other resource kinds
                                // are passed over.
                                if (pressource is RessourceMapTypeNamedRessource)
                                {
                                    var productParamId = ((RessourceMapTypeNamedRessource)pressource).RessourceName;
                                    var productParam = ProductParams.list.Where(pp => pp.Id == productParamId).FirstOrDefault();

                                    // In the group part an id that names no known parameter aborts
                                    // the whole call, whereas the price-level part below silently
                                    // skips such ids.
                                    if (productParam == null)
                                    {
                                        throw new Exception("No product param found for product group");
                                    }
                                    
                                    possibleParams.Add(productParam);
                                }
                            }
                        }
                    }
                }
            }

            // Price-level parameters are gathered apart from the group ones so that an empty
            // result can trigger the replacement below.
            var productLevelParams = new List<IProductParameter>();
            string actualPriceLevelId = priceLevelId;
            // A product's own price level takes precedence: if "A" is requested and the found
            // product carries "B" (accepted because "B" matches "A"), parameters come from "B".
            var productRef = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
            if (productRef != null && productRef.PriceLevelId != null)
            {
                actualPriceLevelId = productRef.PriceLevelId;
            }
            var priceLevel = GetPriceLevel(actualPriceLevelId, tariffId, tariffVersion);
            // Matches are computed from the requested id, not the product's, and materialised so
            // the lazy query runs only once.
            var matchingPriceLevels = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).ToArray();

            
            // An unknown level, or one marked NoMatch, is replaced by the first matching level;
            // the order follows MatchingPriceLevels, so an ExactMatch level wins over RangeMatch
            // and SingleMatch ones.
            if ((priceLevel == null || (priceLevel.MatchTypeSpecified && priceLevel.MatchType == PriceLevelValueTypeMatchType.NoMatch))
                && matchingPriceLevels.Count() > 0)
            {
                var firstMatch = matchingPriceLevels.FirstOrDefault();
                priceLevel = GetPriceLevel(firstMatch, tariffId, tariffVersion);
                actualPriceLevelId = firstMatch;
            }

            if (priceLevel != null)
            {
                var paramsDef = priceLevel.ParamsToDisplay;
                if (paramsDef != null)
                {
                    var paramsOnScreen = paramsDef.Product.Where(p => p.type == type).FirstOrDefault();
                    
                    if (paramsOnScreen != null && paramsOnScreen.ressource != null)
                    {
                        foreach (var pressource in paramsOnScreen.ressource)
                        {
                            if (pressource is RessourceMapTypeNamedRessource)
                            {
                                var productParamId = ((RessourceMapTypeNamedRessource)pressource).RessourceName;
                                var productParam = ProductParams.list.Where(pp => pp.Id == productParamId).FirstOrDefault();

                                // Unknown parameter ids are skipped here rather than raising an
                                // error.
                                if (productParam != null)
                                {
                                    productLevelParams.Add(productParam);
                                }
                            }
                        }
                    }
                }

                // When the price level yields no parameter, every group parameter of this type is
                // swapped for all known parameters of the type; for example group parameter P1 of
                // type T becomes the full list of type-T parameters, while group parameters of
                // other types stay.
                if (productLevelParams.Count() < 1)
                {
                    possibleParams.RemoveAll(pp => pp.Type == type);
                    possibleParams.AddRange(ProductParams.list.Where(pp => pp.Type == type));
                }
                else
                {
                    // Otherwise price-level parameters follow the group ones; an id present in
                    // both appears twice.
                    possibleParams.AddRange(productLevelParams);
                }
            }

            return possibleParams;
        }
        /// <summary>
        /// Checks the if product ids are valid.
        /// </summary>
        /// <param name="productIds">The product identifier.</param>
        /// <param name="tariffId">The tariff id.</param>
        /// <param name="tariffVersion">The tariff version.</param>
        /// <returns></returns>
        public bool Validate(Ticketing.ProductService.ProductIds productIds, string tariffId, DateTime tariffVersion)
        {
            // Needs the exact tariff id and version; with no such tariff activeTariff is null,
            // product stays null and the result is false.
            var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
            // Gattung must always be equal; every other id acts as a wildcard when blank or
            // whitespace, so GattungsId "G" with all others blank accepts any product of "G".
            var product = activeTariff?.Products.FirstOrDefault(p =>
            {
                if (p.GattungId == productIds.GattungsId)
                {
                    // An empty price level id accepts any product of the gattung, and the
                    // MatchingPriceLevels test accepts a product whose level matches the requested one.
                    if (p.PriceLevelId == productIds.PriceLevelId || string.IsNullOrWhiteSpace(productIds.PriceLevelId) ||
                        MatchingPriceLevels(productIds.PriceLevelId,tariffId,tariffVersion).Contains(p.PriceLevelId))
                    {
                        if (string.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                        {
                            if (string.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            {
                                if (string.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                                {
                                    // The requested reduction id is compared with the product's
                                    // ReductionTypeId.
                                    if (string.IsNullOrWhiteSpace(productIds.ReductionId) || p.ReductionTypeId == productIds.ReductionId)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            });

            // Valid means at least one product of the tariff passes every test.
            return product!=null;
        }


        /// <summary>
        /// Returns a default priceLevel for a product for initialisation
        /// </summary>
        /// <param name="gattungsId"></param>
        /// <param name="tariffId"></param>
        /// <param name="tariffVersion"></param>
        /// <returns></returns>
        public string GetPriceLevelFromGattungsId(string gattungsId, string tariffId, DateTime tariffVersion)
        {
            // Gives the level of the first product of the gattung in tariff order; null when the
            // tariff, the product or its level is missing.
            var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
            return activeTariff?.Products?.FirstOrDefault(p => p.GattungId == gattungsId)?.PriceLevelId;
        }
        /// <summary>
        /// Finds the product group.
        /// </summary>
        /// <param name="productGroupId">The product group identifier.</param>
        /// <param name="tariffId">The tariff identifier.</param>
        /// <returns></returns>
        protected ProductPresentationGroup FindProductGroup(string productGroupId, string tariffId)
        {
            // The first group that holds a reference with this group id and tariff id wins; groups
            // without references are skipped.
            return ProductPresentation.Groups.FirstOrDefault(group =>
                {
                    return group.ProductGroupRefs != null && group.ProductGroupRefs.Any(productGroupRef => productGroupRef.Value == productGroupId && productGroupRef.TariffId == tariffId);
                });
        }
        /// <summary>
        /// Finds the product group type.
        /// </summary>
        /// <param name="gattungsId">The gattungs identifier.</param>
        /// <param name="priceLevelId">The price level identifier.</param>
        /// <param name="tariffId">The tariff identifier.</param>
        /// <param name="tariffVersion">The tariff version.</param>
        /// <returns></returns>
        private ProductGroupType FindProductGroupType(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // Falls back to the first tariff when id and version are not found, so a result may
            // come from another tariff.
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version== tariffVersion) ?? ProductPresentation.Tariffs.First();
            
            // Deferred query; MatchingPriceLevels runs again for each product of the gattung whose
            // level does not equal the requested one directly, while the request is non-blank.
            var matchingProducts = tariff.Products.Where(p =>
                p.GattungId == gattungsId && (string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)));
            
            // Products are tried in tariff order and groups in group order, and the first
            // assignment found ends the search.
            foreach (var pricedProduct in matchingProducts)
            {
                foreach (var group in tariff.ProductGroups)
                {

                    if (group.AssignedProductRefs != null)
                    {
                        foreach (var assignedProduct in group.AssignedProductRefs)
                        {
                            // A group claims the product by priced product id or by gattung id;
                            // blank reference fields never match. The gattung test uses the
                            // requested gattung, so it succeeds as soon as any product matches at
                            // all.
                            if ((!string.IsNullOrWhiteSpace(assignedProduct.pricedProductId) && assignedProduct.pricedProductId == pricedProduct.Id) ||
                                (!string.IsNullOrWhiteSpace(assignedProduct.gattungId) && assignedProduct.gattungId == gattungsId))
                            {
                                return group;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Get the version for requested tariff
        /// </summary>
        /// <param name="tariffId">The tariff identifier.</param>
        /// <param name="date">The date.</param>
        /// <returns></returns>

        public DateTime GetPossibleTariffVersion(string tariffId, DateTime date)
        {
            // MinValue serves as "no version found yet".
            var possibleVersionDate = DateTime.MinValue;
            var allVersions = ProductPresentation.Tariffs?.Where(t=> t.Id==tariffId).ToList() ?? new List<ProductPresentationTariff>(); 

            foreach(var considerVersion in allVersions)
            {
                // Keeps the latest version not after the date: with versions on the first of
                // January and of June, a date in March gives January and one in July gives June.
                if(considerVersion!=null && date>= considerVersion.Version)
                {
                    if (possibleVersionDate == DateTime.MinValue || possibleVersionDate < considerVersion.Version)
                    {
                        possibleVersionDate = considerVersion.Version;
                    }
                }
            }
            // If the date precedes every version, the first listed version of the tariff is taken,
            // which need not be the earliest; an unknown tariff gives MinValue.
            if(possibleVersionDate== DateTime.MinValue)
            {
                possibleVersionDate = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId)?.Version?? DateTime.MinValue;
            }
            return possibleVersionDate;
        }

        /// <summary>
        /// Gets the product from gattung price level identifier.
        /// </summary>
        /// <param name="gattungsId">The gattungs identifier.</param>
        /// <param name="priceLevelId">The price level identifier.</param>
        /// <param name="tariffId">The tariff identifier.</param>
        /// <returns></returns>
        private PricedProductRefType GetProductFromGattungPriceLevelId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // Matches are computed once before the product search, unlike the per-product
            // evaluation in Validate.
            var matchingPriceLevels = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);
            var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
            // Null when the exact tariff is missing, it has no products, or no product of the
            // gattung has an acceptable level.
            return activeTariff?.Products?.FirstOrDefault(p => p.GattungId == gattungsId && (string.IsNullOrWhiteSpace(priceLevelId)|| priceLevelId == p.PriceLevelId || matchingPriceLevels.Contains(p.PriceLevelId)));
        }
        /// <summary>
        /// Check if productId has a price
        /// </summary>
        /// <param name="pricedProductId"></param>
        /// <param name="gattungId"></param>
        /// <param name="tariffId"></param>
        /// <param name="tariffVersion"></param>
        /// <returns></returns>
        private bool HasPrice(string pricedProductId, string gattungId, string tariffId, DateTime tariffVersion)
        {
            // Without the cache database every product counts as priced and true is returned.
            if (_productServiceConfig.UseCacheDatabase)
            {
                var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
                // Looks up by priced product id first and falls back to the first product of the
                // gattung.
                var assignedProduct = activeTariff?.Products.FirstOrDefault(p => p.Id == pricedProductId) ?? activeTariff?.Products.FirstOrDefault(p => p.GattungId == gattungId);

                if (assignedProduct != null && FullProductsList != null)
                {
                    // A full-list entry fits when its external ident equals the gattung and Pv
                    // equals the tariff id, it has a price, and its level is accepted; here the
                    // matching runs from the entry's level toward the product's level, the reverse
                    // of the other lookups.
                    var product = FullProductsList.FirstOrDefault(p =>
                    {
                        return p.IdentExternal == assignedProduct.GattungId
                                && p.Pv == tariffId
                                && p.Price != null
                                && (string.IsNullOrWhiteSpace(assignedProduct.PriceLevelId) || assignedProduct.PriceLevelId == p.Price.PriceLevelIdent || MatchingPriceLevels(p.Price.PriceLevelIdent, tariffId, tariffVersion).Contains(assignedProduct.PriceLevelId));
                    });

                    // A found price of amount zero still means no price.
                    if (product != null && product.Price?.Amount != 0.0m)
                    {
                        return true;
                    }
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a lazy query, re-evaluated on each enumeration. ExactMatch levels are always
        /// included whatever id is requested; RangeMatch levels only when the requested id is one
        /// of their comma-separated aggregated entries, compared exactly as split; SingleMatch
        /// levels only when their own id equals it. With X (Exact), R (Range "A,B") and S (Single),
        /// requesting "A" gives X, R and requesting "S" gives X, S.
        /// </summary>
        public IEnumerable<string> MatchingPriceLevels(string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ??
                ProductPresentation.Tariffs.First();

            var matchingAll = activeTariff.Parameters.PriceLevels.Where(p => p.MatchTypeSpecified && p.MatchType == PriceLevelValueTypeMatchType.ExactMatch).Select(t => t.Id);
            var matchingRange = activeTariff.Parameters.PriceLevels.Where(p => p.MatchTypeSpecified && p.MatchType == PriceLevelValueTypeMatchType.RangeMatch && p.AggregatedPriceLevels.Split(',').Contains(priceLevelId)).Select(t => t.Id);
            var matchingSingle = activeTariff.Parameters.PriceLevels.Where(p => p.MatchTypeSpecified && p.MatchType == PriceLevelValueTypeMatchType.SingleMatch && priceLevelId == p.Id).Select(t => t.Id);

            // Distinct keeps a level listed once even if it satisfies more than one test.
            var matching = matchingAll.Concat(matchingRange).Concat(matchingSingle).Distinct();
            return matching;
        }

        /// <summary>
        /// True only for a known level flagged ExactMatch or SingleMatch; RangeMatch, NoMatch, an
        /// unspecified type or an unknown id give false.
        /// </summary>
        public bool IsMatchingPriceLevel(string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var priceLevel = GetPriceLevel(priceLevelId, tariffId, tariffVersion);
            if (priceLevel != null && priceLevel.MatchTypeSpecified)
            {
                if (priceLevel.MatchType == PriceLevelValueTypeMatchType.ExactMatch ||
                    priceLevel.MatchType == PriceLevelValueTypeMatchType.SingleMatch)
                {
                    return true;
                }
            }

            return false;
        }

        public PriceLevelValueTypeMatchType? GetMatchTypeForPriceLevelId(string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // A direct hit returns MatchType without checking MatchTypeSpecified, so an
            // unspecified level yields the enum's default value.
            var priceLevel = GetPriceLevel(priceLevelId, tariffId, tariffVersion);
            if(priceLevel != null)
            { 
                return priceLevel.MatchType;
            }
            var matchingPriceLevel = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);
            var extPriceLevel = matchingPriceLevel?.FirstOrDefault(p => p == priceLevelId);
            if(extPriceLevel!=null)
            {
                priceLevel = GetPriceLevel(extPriceLevel, tariffId, tariffVersion);
                if (priceLevel != null && priceLevel.MatchTypeSpecified)
                {
                    return priceLevel.MatchType;
                }
            }
            
            // When exactly one level matches, its type is returned: no level "A", no ExactMatch
            // level and one RangeMatch level aggregating "A" gives RangeMatch.
            if (matchingPriceLevel.Count()==1)
            {
                // Reassigning the parameter only changes this method's local copy.
                priceLevelId = matchingPriceLevel.FirstOrDefault();
                priceLevel = GetPriceLevel(priceLevelId, tariffId, tariffVersion);
                if (priceLevel != null && priceLevel.MatchTypeSpecified)
                {
                    return priceLevel.MatchType;
                }
            }

            // Null when the level is unknown and the matches give no single specified type.
            return null;
        }

        protected PriceLevelValueType GetPriceLevel(string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // Falls back to the first tariff like FindProductGroupType; a null id returns null,
            // and the first level with the id wins.
            var activeTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();
            if (activeTariff != null && priceLevelId!=null)
            {
                var priceLevel = (from pl in activeTariff.Parameters.PriceLevels where pl.Id == priceLevelId select pl);
                return priceLevel.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Pairs a JSON text of a priced products list with the date it was updated; the class is
        /// nested in ProductService.
        /// </summary>
        public class FilteredProduct
        {
            public string PricedProductsListJson { get; set; }
            public DateTime UpdateDate { get; set; }
        }
    }

}
