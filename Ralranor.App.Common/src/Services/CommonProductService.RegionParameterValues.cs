/*
 * Works out which values the parameters of a ticket product may take after one parameter changes.
 * It does this by filtering the tariffs, price levels, zone lists, product parameter rows and
 * priced product references held in PurchaseConfiguration. The two async methods await the
 * parameter parts for a product item and find the item's tariff by id and version. Each returns a
 * single rebuilt start or destination-region parameter whose zone is copied from the tariff's zone
 * lists. FilterProductParameterValuesWithProductIds narrows each dimension (validity, price level,
 * tariff class, Gattung, service class, reduction) by the ids already selected, then returns
 * values taken from one matching priced product reference. Almost every query is deferred LINQ, so
 * when a query is enumerated, and which variables its lambdas capture, both affect the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Rebuilds the start parameter for an item. The price level is the changed parameter's
        /// value when a price level changed, otherwise the tariff's only price level, and it stays
        /// empty when the tariff has several. That level's RequiredStartModes then decides between
        /// two paths: either the current start zone is kept with no stations, or the zone is taken
        /// from the level's StartZoneList. Returns an empty list when no usable start zone list is
        /// named, otherwise a one-element list whose TariffZone may be null.
        /// </summary>
        public async Task<IEnumerable<ParameterValueApp>> GetPossibleStartParameterValuesForProductItemAndProductParameter(ProductItem productItem, ProductParameterApp changedProductParameter, ProductGroupType productGroupType)
        {
            // The parts carry the start parameter currently set; its zone Ident is reused in the
            // NixBorderCheck branch.
            var parts = await GetParamPartsForProductItemAndProductParameter(productItem, changedProductParameter, productGroupType);

            // get correct tariff
            var ppTariff = PurchaseConfiguration.Tariffs.FirstOrDefault(t=>t.Id == productItem.TariffId && t.Version == productItem.TariffVersion);

            // get start param values
            var startParameter = parts.FirstOrDefault(p => p.Type == ParameterType.Start) as StartParameter;


            // Only price levels of the item's tariff are kept. The query is deferred and is
            // enumerated again by Count, First and each FirstOrDefault below.
            var priceLevels = PurchaseConfiguration
                .PriceLevelValues
                .Where(t => t.TariffReferenceId == ppTariff.Id);
            // Example: a tariff with price levels A and B and a changed validity leaves this
            // empty. Assuming no level has an empty id, startModesForFare is then null,
            // StartZoneList is null, and the else branch returns an empty list.
            var priceLevelId = string.Empty;
            if (changedProductParameter.Type == ParameterType.PriceLevel)
            {
                // The as cast yields null for anything that is not a ValueParameter, and ?. then
                // leaves priceLevelId null, which behaves like the empty case.
                priceLevelId = (changedProductParameter as ValueParameter)?.Value;
            }
            else if (priceLevels.Count() == 1)
            {
                priceLevelId = priceLevels.First().Id;
            }

            // Null when no price level has this id; a null mode does not equal NixBorderCheck and
            // so falls into the else branch.
            var startModesForFare = priceLevels
                .FirstOrDefault(pl => pl.Id == priceLevelId)
                ?.RequiredStartModes;
            // Deferred projection: every enumeration builds fresh TariffZone objects, each with
            // its own ToList copy of the stations. Setting AssignedStations on a zone picked from
            // it therefore leaves the tariff's zone lists untouched.
            var startZoneLists = ppTariff.TariffZonesLists
                .Select(t => new TariffZone()
                {
                    Ident = t.Id,
                    Name = t.Name,
                    Pv = ppTariff.Id,
                    AssignedStations = t.AssignedStations.ToList(),
                });

            var calculatedStartParameter = new StartParameter(PossibleValueType.Fixed);
            // With NixBorderCheck the start zone is not derived from the price level. The zone
            // already set in the start parameter is looked up again in the tariff and returned
            // with an empty station list.
            if (startModesForFare == RequiredStartModes.NixBorderCheck)
            {
                calculatedStartParameter.TariffZone = startZoneLists.FirstOrDefault(z => z.Ident == startParameter.TariffZone?.Ident);
                if (calculatedStartParameter.TariffZone != null)
                    calculatedStartParameter.TariffZone.AssignedStations = new List<string>();
            }
            else
            {
                // priceLevelId is reused here to hold the level's StartZoneList, which is matched
                // against zone list names rather than ids. For example, a level whose
                // StartZoneList is North leads to the tariff zone list named North.
                priceLevelId = priceLevels.FirstOrDefault(pl => pl.Id == priceLevelId)?.StartZoneList;
                // A blank name, or one containing the text NULL, means the level gives no start
                // zone, and the method returns no values at all.
                if (string.IsNullOrWhiteSpace(priceLevelId) || priceLevelId.Contains("NULL"))
                {
                    return new List<ParameterValueApp>();
                }
                // Matched by Name, unlike the Ident matches elsewhere. When no list has that name,
                // the zone found below is null and the stations default to an empty list.
                var startZoneListFromPriceLevel = ppTariff.TariffZonesLists.FirstOrDefault(zl => zl.Name == priceLevelId);
                var startZoneIdentByStations = startZoneListFromPriceLevel?.AssignedStations ?? new List<string>();

                // The projected zone with the same Ident receives a new list holding the stations,
                // so later changes to it do not reach the configuration's list.
                calculatedStartParameter.TariffZone = startZoneLists.FirstOrDefault(z => z.Ident == startZoneListFromPriceLevel?.Ident);
                if (calculatedStartParameter.TariffZone != null)
                    calculatedStartParameter.TariffZone.AssignedStations = new List<string>(startZoneIdentByStations);
            }


            // Side effect on the caller's object: a changed destination region has its station
            // list cleared before the start value is returned.
            if (changedProductParameter.Type == ParameterType.DestinationRegion)
            {
                (changedProductParameter as DestParameter).DestinationRegionStations = new List<string>();
            }

            // Always a single entry on this path, even when no zone was found and TariffZone is
            // null.
            return new List<ParameterValueApp>() { calculatedStartParameter };
        }

        /// <summary>
        /// Rebuilds the destination-region parameter by looking up, in the item's tariff, the zone
        /// whose Ident matches the destination zone currently held in the parts.
        /// </summary>
        public async Task<IEnumerable<ParameterValueApp>> GetPossibleDestinationRegionParameterValuesForProductItemAndProductParameter(ProductItem productItem, ProductParameterApp changedProductParameter, ProductGroupType productGroupType)
        {
            var parts = await GetParamPartsForProductItemAndProductParameter(productItem, changedProductParameter, productGroupType);

            // get correct tariff
            var ppTariff = PurchaseConfiguration.Tariffs.FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == productItem.TariffVersion);

            // get dest param values
            var destParameter = parts.FirstOrDefault(p => p.Type == ParameterType.DestinationRegion) as DestParameter;


            // Same tariff-scoped price level query and price level choice as in the start method.
            var priceLevels = PurchaseConfiguration
                .PriceLevelValues
                .Where(t => t.TariffReferenceId == ppTariff.Id);
            var priceLevelId = string.Empty;
            if (changedProductParameter.Type == ParameterType.PriceLevel)
            {
                priceLevelId = (changedProductParameter as ValueParameter)?.Value;
            }
            else if (priceLevels.Count() == 1)
            {
                priceLevelId = priceLevels.First().Id;
            }
            // Fresh TariffZone objects with copied station lists on each enumeration, built the
            // same way as in the start method.
            var destZoneLists = ppTariff.TariffZonesLists
                .Select(t => new TariffZone()
                {
                    Ident = t.Id,
                    Name = t.Name,
                    Pv = ppTariff.Id,
                    AssignedStations = t.AssignedStations.ToList(),
                });
            // TariffZone is null when the current destination parameter has no zone or its Ident
            // is not among the tariff's zone lists.
            var calculatedStartParameter = new DestParameter()
            {
                TariffZone = destZoneLists.FirstOrDefault(z => z.Ident == destParameter.TariffZone?.Ident)
            };

            return new List<ParameterValueApp>() { calculatedStartParameter };
        }

        /// <summary>
        /// Takes the ids selected so far (a blank id means not selected) and a price level id. For
        /// each dimension it finds the values still consistent with the other selections. It then
        /// picks one priced product reference and returns that reference's value in each dimension,
        /// so changing one parameter moves the others to a valid product. The order of the returned
        /// entries depends on which parameter changed, on the product group and on whether a
        /// product matched directly.
        /// </summary>
        public IEnumerable<ParameterValueApp> FilterProductParameterValuesWithProductIds(ProductIds productIds, string priceLevelId, ProductParameterApp changedProductParameter)
        {
            // Each priced reference names a validity, price level, tariff class, Gattung, service
            // class and reduction. A blank id in productIds acts as a wildcard in every filter
            // below.
            var assignedProductRefs = PurchaseConfiguration.PricedProductRefs;
            // Ids of references for the selected validity, or of all references when no validity
            // is chosen. The candidate value sets and the chosen product are both checked against
            // this list.
            var assignedProductRefsList =
                string.IsNullOrWhiteSpace(productIds.ValidityId)
                ? assignedProductRefs.Select(p => p.Id).Distinct().ToList()
                : assignedProductRefs.Where(p => p.ValidityId == productIds.ValidityId)
                                     .Select(p => p.Id)
                                     .Distinct()
                                     .ToList();

            var assignedProductRefsIsNotAllowedForSale = PurchaseConfiguration.PricedProductRefs;
            var assignedProductRefsListIsNotAllowedForSale = new List<string>(); // in case its there is no product not alloewed for sale but user was selected new product id, this ref list is used to empty select this new product

            // FlaechenTicket products use their own parameter rows. Every other group, including a
            // missing group, uses the general rows.
            var productParameters = productIds.ProductGroupType == ProductGroupType.FlaechenTicket
                ? PurchaseConfiguration.ProductParametersFlaechenTickets
                : PurchaseConfiguration.ProductParameters;
            // A row offers its Gattung when every non-blank validity, price level and tariff class
            // id on it equals one of the three selected ids; rows with all three blank always
            // pass. Example: a row with validity V1, no price level and tariff class T2 passes for
            // the selection V1, P3, T2. It fails when T1 is selected, because T2 then equals none
            // of V1, P3 and T1.
            var gattungOptions = productParameters
                .Where(p => new[] { p.ValidityId, p.PriceLevelId, p.TariffClassId }
                            .Where(s => !string.IsNullOrWhiteSpace(s))
                            .All(s => s == productIds.ValidityId || s == priceLevelId || s == productIds.TariffClassId));

            // The next three each narrow the rows by one earlier choice: Gattung limits service
            // classes, service class limits tariff classes, and tariff class limits reductions. A
            // blank choice keeps all rows.
            var serviceClassOptions =
                string.IsNullOrWhiteSpace(productIds.GattungsId)
                ? productParameters
                : productParameters.Where(p => p.GattungId == productIds.GattungsId);

            var tariffClassOptions =
                string.IsNullOrWhiteSpace(productIds.ServiceClassId)
                ? productParameters
                : productParameters.Where(p => p.ServiceClassId == productIds.ServiceClassId);

            var reductionOptions =
                string.IsNullOrWhiteSpace(productIds.TariffClassId)
                ? productParameters
                : productParameters.Where(p => p.TariffClassId == productIds.TariffClassId);


            // Validity and price level candidates are drawn from reductionOptions, so they depend
            // only on the selected tariff class; tariff class candidates are drawn from
            // tariffClassOptions. Every candidate must also appear as a priced product id for the
            // chosen validity.
            var valPossibleParameters = PurchaseConfiguration
                .ValidityValues
                .Where(val => reductionOptions.Select(p => p.ValidityId).Distinct().Contains(val.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            // Ids returned here are accepted alongside priceLevelId wherever a reference's price
            // level is compared below.
            var matchingPriceLevels = MatchingPriceLevels(priceLevelId, productIds.TariffId, productIds.TariffVersion);
            var plPossibleParameters = PurchaseConfiguration
                .PriceLevelValues
                .Where(pl => reductionOptions.Select(p => p.PriceLevelId).Distinct().Contains(pl.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            var tcPossibleParameters = PurchaseConfiguration
                .TariffClassValues
                .Where(tc => tariffClassOptions.Select(p => p.TariffClassId).Contains(tc.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            // Each candidate set is a deferred query: its inner Select, and Distinct where used,
            // are re-run for every element each time the set is enumerated, and the sets are
            // enumerated many times below.
            var gattungPossibleParameters = PurchaseConfiguration
                .ServiceGroupValues
                .Where(gat => gattungOptions.Select(p => p.GattungId).Contains(gat.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            var scPossibleParameters = PurchaseConfiguration
                .ServiceClassValues
                .Where(sc => serviceClassOptions.Select(p => p.ServiceClassId).Contains(sc.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            // Reduction candidates come from rows already narrowed by the selected tariff class.
            var redPossibleParameters = PurchaseConfiguration
                .ReductionTypeValues
                .Where(red => reductionOptions.Select(p => p.ReductionTypeId).Contains(red.Id))
                .Where(v => assignedProductRefsList.Contains(v.Id));

            // Keeps references that are in the not-allowed-for-sale list and whose every dimension
            // appears in the candidate sets above. The price level test passes for any candidate
            // when the reference's level is blank or in matchingPriceLevels, so in that case it
            // only needs plPossibleParameters to be non-empty.
            var parameterValuesNotAllowedForSale = assignedProductRefsIsNotAllowedForSale
                .Where(p => assignedProductRefsListIsNotAllowedForSale.Contains(p.Id))
                .Where(p => valPossibleParameters.FirstOrDefault(val => val.Id == p.ValidityId) != null)
                .Where(p =>
                            plPossibleParameters.FirstOrDefault(
                                    pl => string.IsNullOrWhiteSpace(p.PriceLevelId)
                                       || pl.Id == p.PriceLevelId
                                       || matchingPriceLevels.Contains(p.PriceLevelId)) != null
                            )
                .Where(p => tcPossibleParameters.FirstOrDefault(tc => tc.Id == p.TariffClassId) != null)
                .Where(p => gattungPossibleParameters.FirstOrDefault(gat => gat.Id == p.GattungId) != null)
                .Where(p => scPossibleParameters.FirstOrDefault(sc => sc.Id == p.ServiceClassId) != null)
                .Where(p => redPossibleParameters.FirstOrDefault(red => red.Id == p.ReductionTypeId) != null);


            // The validities offered are the candidates plus those references, in the order
            // SortValidities gives.
            var possibleValidities = SortValidities(valPossibleParameters.Concat(parameterValuesNotAllowedForSale));

            // A candidate level stays when some reference carries that level and agrees with the
            // chosen validity, tariff class, Gattung and service class. Price level and reduction
            // are not filtered, so the list shows levels one could switch to. A blank candidate
            // id, or any such reference whose level is in matchingPriceLevels, passes without
            // comparing levels. Example: with V1 chosen and references (V1, P1) and (V2, P2), only
            // P1 stays, unless P1 is in matchingPriceLevels, which lets every candidate through.
            var possiblePriceLevels = plPossibleParameters
                .Where(pl => assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId || matchingPriceLevels.Contains(p.PriceLevelId)) != null
                  );
            // The same test run against the not-allowed references; both results are merged before
            // sorting.
            var possiblePriceLevelsNotAllowedForSale =
                plPossibleParameters
                .Where(pl => parameterValuesNotAllowedForSale
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId || matchingPriceLevels.Contains(p.PriceLevelId)) != null
                  );
            // The sorted levels feed the returned entries. possiblePriceLevels stays unsorted and
            // is used as the fallback when a sorted lookup finds nothing.
            var possiblePriceLevelsSortedByName = SortPriceLevels(possiblePriceLevels.Concat(possiblePriceLevelsNotAllowedForSale));

            // A Gattung stays when some reference carries it and agrees with the chosen validity,
            // tariff class and service class, with its price level equal to priceLevelId or in
            // matchingPriceLevels; a blank priceLevelId matches any level. The Gattung itself and
            // the reduction are left out of the test.
            var possibleGattungs = gattungPossibleParameters
                .Where(g => assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => g.Id == p.GattungId) != null
                  );
            var possibleGattungsNotAllowedForSale =
                gattungPossibleParameters
                .Where(g => parameterValuesNotAllowedForSale
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => g.Id == p.GattungId) != null
                 );
            var possibleGattungsSortedByName = SortGattungs(possibleGattungs.Concat(possibleGattungsNotAllowedForSale));

            // Same pattern for service classes, leaving the service class itself and the reduction
            // out of the test.
            var possibleScs = scPossibleParameters
                .Where(sc => assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .FirstOrDefault(p => sc.Id == p.ServiceClassId) != null
                  );
            var possibleScsNotAllowedForSale =
                scPossibleParameters
                .Where(sc => parameterValuesNotAllowedForSale
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .FirstOrDefault(p => sc.Id == p.ServiceClassId) != null
                 );
            var possibleScsSortedByName = SortServiceClasses(possibleScs.Concat(possibleScsNotAllowedForSale));

            // Same pattern for tariff classes, leaving the tariff class itself and the reduction
            // out of the test.
            var possibleToc = tcPossibleParameters
                .Where(tc => assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => tc.Id == p.TariffClassId) != null
                  );
            var possibleTocNotAllowedForSale =
                tcPossibleParameters
                .Where(tc => parameterValuesNotAllowedForSale
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => tc.Id == p.TariffClassId) != null
                 );
            // The sorted tariff classes are used by the fallback returns; the found-product return
            // reads possibleToc instead.
            var possibleTocSortedByName = SortTariffClasses(possibleToc.Concat(possibleTocNotAllowedForSale));

            // Reductions are tested against every other chosen id, so only reductions usable with
            // the whole current selection remain.
            var possibleReds = redPossibleParameters
                .Where(red => assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => red.Id == p.ReductionTypeId) != null
                  );
            var possibleRedsNotAllowedForSale =
                redPossibleParameters
                .Where(red => parameterValuesNotAllowedForSale
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .FirstOrDefault(p => red.Id == p.ReductionTypeId) != null
                 );
            var possibleRedsSortedByName = SortReductions(possibleReds.Concat(possibleRedsNotAllowedForSale));

            // When no price level is selected, groups other than PassBerechtigung and VarioTicket,
            // and only when a group is set, get a default level so that the product search below
            // matches a single level.
            if (String.IsNullOrWhiteSpace(priceLevelId))
            {
                if (null != productIds.ProductGroupType
                    && productIds.ProductGroupType != ProductGroupType.PassBerechtigung
                    && productIds.ProductGroupType != ProductGroupType.VarioTicket)
                { // Check to see what variants are open, only one priceLevel is allowed
                    // Levels reached through not-allowed references are assigned first and those
                    // through ordinary references second. When both exist the later assignment
                    // wins, so an ordinary level is preferred.
                    var openPossiblePriceLevelsNotAllowedForSale =
                        plPossibleParameters
                        .Where(pl => parameterValuesNotAllowedForSale.Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                                                                     .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                                                                     .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                                                                     .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                                                                     .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId || matchingPriceLevels.Contains(p.PriceLevelId)) != null);
                    // The deferred queries above capture the variable priceLevelId rather than its
                    // value. Any later enumeration of those that compare against it sees the level
                    // assigned here, while results already materialised keep the old one.
                    var openPossiblePriceLevels =
                        plPossibleParameters
                        .Where(pl => assignedProductRefs.Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                                                        .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                                                        .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                                                        .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                                                        .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId || matchingPriceLevels.Contains(p.PriceLevelId)) != null);

                    if (null != openPossiblePriceLevelsNotAllowedForSale && openPossiblePriceLevelsNotAllowedForSale.FirstOrDefault() != null)
                    {
                        priceLevelId = openPossiblePriceLevelsNotAllowedForSale.FirstOrDefault().Id;
                    }
                    if (null != openPossiblePriceLevels && openPossiblePriceLevels.FirstOrDefault() != null)
                    {
                        priceLevelId = openPossiblePriceLevels.FirstOrDefault().Id;
                    }
                }
            }

            // The selected product is the first reference that matches every chosen id, with
            // blanks as wildcards and the level matched exactly or through matchingPriceLevels,
            // and whose id is in assignedProductRefsList.
            var foundProduct = assignedProductRefs
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                            .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                            .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                            .Where(p => String.IsNullOrWhiteSpace(productIds.ReductionId) || p.ReductionTypeId == productIds.ReductionId)
                            .FirstOrDefault(p => assignedProductRefsList.Contains(p.Id));


            // No product matched. For these groups (FlaechenTicket is also excluded here) a level
            // is taken from the not-allowed references instead.
            if (null != productIds.ProductGroupType
                    && productIds.ProductGroupType != ProductGroupType.PassBerechtigung
                    && productIds.ProductGroupType != ProductGroupType.VarioTicket
                    && productIds.ProductGroupType != ProductGroupType.FlaechenTicket
                    && null == foundProduct)
            { // Check to see what variants are open, only one priceLevel is allowed
                // Unlike the earlier level tests, this one compares levels exactly and ignores
                // matchingPriceLevels.
                var openPossiblePriceLevels =
                    plPossibleParameters
                    .Where(pl => parameterValuesNotAllowedForSale
                                    .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                                    .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                                    .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                                    .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                                    .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId) != null
                            );
                if (null != openPossiblePriceLevels && openPossiblePriceLevels.FirstOrDefault() != null)
                {
                    // The new level is what makes the firstItem search below differ from the
                    // foundProduct search. The rebuilt possiblePriceLevels, also matched exactly,
                    // only affects the fallback after each sorted price level lookup.
                    priceLevelId = openPossiblePriceLevels.FirstOrDefault().Id;

                    possiblePriceLevels = plPossibleParameters
                                            .Where(pl => assignedProductRefs.Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                    .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                    .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                    .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                    .FirstOrDefault(p => string.IsNullOrWhiteSpace(pl.Id) || pl.Id == p.PriceLevelId) != null);
                }
            }

            // Entries come in a fixed order: Gattung, service class, reduction, tariff class (from
            // possibleToc), validity, price level. An entry is null when its list holds no value
            // with the product's id. A product with a blank level takes the first sorted level,
            // and the first unsorted level is the fallback when the sorted list has no match.
            if (null != foundProduct)
                return new List<ParameterValueApp>
                {
                    possibleGattungsSortedByName
                        .FirstOrDefault(g => g.Id == foundProduct.GattungId),
                    possibleScsSortedByName
                        .FirstOrDefault(v => v.Id == foundProduct.ServiceClassId),
                    possibleRedsSortedByName
                        .FirstOrDefault(v => v.Id == foundProduct.ReductionTypeId),
                    possibleToc
                        .FirstOrDefault(v => v.Id == foundProduct.TariffClassId),
                    possibleValidities
                        .FirstOrDefault(v => v.Id == foundProduct.ValidityId),
                    possiblePriceLevelsSortedByName
                        .FirstOrDefault(p => string.IsNullOrWhiteSpace(foundProduct.PriceLevelId) || p.Id == foundProduct.PriceLevelId)
                        ?? (ParameterValueApp)possiblePriceLevels.FirstOrDefault(),
                };

            // Repeats the foundProduct search because priceLevelId may have changed just above. It
            // reads PricedProductRefs directly, the same collection held in assignedProductRefs.
            var firstItem = PurchaseConfiguration.PricedProductRefs
                .Where(p => String.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId)
                .Where(p => string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))
                .Where(p => String.IsNullOrWhiteSpace(productIds.TariffClassId) || p.TariffClassId == productIds.TariffClassId)
                .Where(p => String.IsNullOrWhiteSpace(productIds.GattungsId) || p.GattungId == productIds.GattungsId)
                .Where(p => String.IsNullOrWhiteSpace(productIds.ServiceClassId) || p.ServiceClassId == productIds.ServiceClassId)
                .Where(p => String.IsNullOrWhiteSpace(productIds.ReductionId) || p.ReductionTypeId == productIds.ReductionId)
                .Where(p => assignedProductRefsList.Contains(p.Id))
                .FirstOrDefault();
            // The reduction to keep: the newly chosen one when the reduction was the changed
            // parameter, otherwise the first matching reference's.
            var defaultReductionType = changedProductParameter.Type == ParameterType.Reduction
                ? (changedProductParameter as ValueParameter)?.Value
                : firstItem.ReductionTypeId;

            // Check action product
            if (null != productIds.ProductGroupType
                & productIds.ProductGroupType == ProductGroupType.PassBerechtigung &&
                null != defaultReductionType &&
                productIds.ReductionId != defaultReductionType &&
                productIds.ReductionId != firstItem.ReductionTypeId &&
                !string.IsNullOrWhiteSpace(productIds.ReductionId)
                )
            {
                // Where rather than FirstOrDefault, so the reduction part yields as many entries
                // as sorted reductions carry the default id, possibly none.
                return possibleRedsSortedByName
                       .Where(v => v.Id == defaultReductionType)
                       .Concat(
                           new List<ParameterValueApp>()
                           {
                               possibleValidities
                               .FirstOrDefault(v => v.Id == firstItem.ValidityId),
                               possiblePriceLevelsSortedByName
                               .FirstOrDefault(p => p.Id == firstItem.PriceLevelId)
                               ?? (ParameterValueApp)possiblePriceLevels.FirstOrDefault(),
                               possibleTocSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.TariffClassId),
                               possibleGattungsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.GattungId),
                               possibleScsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.ServiceClassId)
                           })
                       .ToList();
            }

            // A changed validity whose ValueChanged flag is true puts validity first, then
            // Gattung, service class, reduction, tariff class and price level.
            if (ParameterType.ValidityArea == changedProductParameter.Type &&
                (changedProductParameter as ValueParameter)?.ValueChanged == true)
            {
                // The validity comes from a Where, so a missing validity shortens the list by one
                // instead of adding null as the other positions do.
                return possibleValidities
                       .Where(v => v.Id == firstItem.ValidityId)
                       .Concat(
                           new List<ParameterValueApp>()
                           {
                               possibleGattungsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.GattungId),
                               possibleScsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.ServiceClassId),
                               possibleRedsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.ReductionTypeId),
                               possibleTocSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.TariffClassId),
                               possiblePriceLevelsSortedByName
                               .FirstOrDefault(p => p.Id == firstItem.PriceLevelId)
                               ?? (ParameterValueApp)possiblePriceLevels.FirstOrDefault(),
                           })
                       .ToList();
            }
            else
            {
                // Any other change yields validity, price level, tariff class, Gattung, service
                // class, reduction, each taken from the first matching reference.
                return possibleValidities
                       .Where(v => v.Id == firstItem.ValidityId)
                       .Concat(
                           new List<ParameterValueApp>()
                           {
                               possiblePriceLevelsSortedByName
                               .FirstOrDefault(p => p.Id == firstItem.PriceLevelId)
                               ?? (ParameterValueApp)possiblePriceLevels.FirstOrDefault(),
                               possibleTocSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.TariffClassId),
                               possibleGattungsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.GattungId),
                               possibleScsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.ServiceClassId),
                               possibleRedsSortedByName
                               .FirstOrDefault(v => v.Id == firstItem.ReductionTypeId),
                           })
                       .ToList();
            }

        }
    }
}
