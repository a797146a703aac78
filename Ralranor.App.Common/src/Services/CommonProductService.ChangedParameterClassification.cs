/*
 * Recomputes a ticket product item after the user changes one of its parameters, working against
 * the item's tariff. The changed parameter is added to the item, and the item's ids are read back.
 * If the start station no longer fits the price level, a new price level is looked up. The start
 * and destination parameters are then switched between zone selection and station selection. Next
 * the method looks for the tariff product matching all ids, then tries the "pseudo" gattung group,
 * then a match driven by the changed parameter's type. A found product is written into the item:
 * its ids, the filtered gattung values, prices per tariff class and per validity, return-date
 * bounds and, after the last search, the other parameters' selections.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Xamarin.Essentials;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// The item is changed in place and the same reference is returned. The second tuple value
        /// is not null only when the station evaluation below returned a price level id different
        /// from the one read from the item; in every other case the caller gets null there, even if
        /// a price level parameter is selected.
        /// </summary>
        public async Task<(ProductItem productItem, PriceLevelParameter priceLevelParameter)> FindProductItemClassification(ProductGroupType productGroupType, ProductItem productItem, ProductParameterApp changedProductParameter)
        {
            // Falls back to the first tariff when no tariff has the item's TariffId; First throws
            // if the presentation has no tariffs at all.
            var ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == productItem.TariffId) ?? ProductPresentation.Tariffs.First();
            var updatedPriceLevel = false;

            // Takes the pricedProductId of each assigned ref and drops nulls. The sequence is lazy
            // and is only enumerated when the HashSet is built after the zone handling.
            IEnumerable<string> assignedProductRefs = productGroupType.AssignedProductRefs.Select(p => p.pricedProductId).Where(pRef => pRef != null);
            // When no assigned ref carries a pricedProductId, the ids are derived from the refs'
            // gattung ids instead. Every tariff product whose GattungId equals one of them
            // contributes its Id. Example: refs with gattung ids A and B, and tariff products
            // P1(A), P2(B), P3(C), give P1 and P2.
            if (!assignedProductRefs.Any())
            {
                //Assigned product gattung zu gattungsid welche dann zu den zugehoerigen Products in Beziehung gebracht werden kann
                var assignedGattungIds = productGroupType.AssignedProductRefs.Select(p => p.gattungId);
                //alle gefundenen gattungs
                foreach (var gattungId in assignedGattungIds)
                {
                    // Each Concat adds another lazy stage. Since C# 5 each foreach iteration has
                    // its own gattungId, so each stage filters on its own id when the chain is
                    // finally enumerated.
                    assignedProductRefs = assignedProductRefs.Concat(ppTariff.Products.Where(p => p.GattungId == gattungId).Select(t => t.Id));
                }
                // Collapses repeats, for example when two assigned refs share one gattung id and
                // would both add that gattung's products.
                assignedProductRefs = assignedProductRefs.Distinct();
            }
            // The changed parameter has to be on the item before FindProductIds runs, so that the
            // ids read next include the user's new choice.
            productItem.AddParameter(changedProductParameter);
            // productIds holds the gattung, price level, tariff class, validity, service class and
            // reduction ids that the product queries below compare against.
            var productIds = FindProductIds(productItem);
            // Local copy of the price level id. The station evaluation may replace it, and it is
            // what the destination lookup and the final PriceLevelId assignment read.
            var priceLevelId = productIds.PriceLevelId;
            // The cast throws if the Start parameter's selected value is not a StartParameter; the
            // result is null when the item has no Start parameter or nothing is selected.
            var startParameter = (StartParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Start)?.SelectedValue;

            // Zone or station handling for the start needs both a start parameter and a price
            // level id; otherwise the start parameter is left as it is.
            if (startParameter != null && priceLevelId != null)
            {
                //Set ZoneInsteadOfStation is true if the currently assigned pricelevel is in any station list
                PriceLevelValueType currentlyAssignedPriceLevel = ppTariff.Parameters.PriceLevels.FirstOrDefault(p => p.Id == priceLevelId);
                // If the tariff does not define this price level id, the start keeps its current
                // zone or station mode. The affiliation check below still runs.
                if (currentlyAssignedPriceLevel != null)
                {
                    // The price level names its start zone list by StartZoneList. The
                    // null-conditional chain yields null when the tariff has no zone lists or when
                    // no list has that name.
                    var zoneListFromCurrentStation = ppTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.StartZoneList)?.TariffZone?.ToList();
                    //zoneListFromCurrentStation ist der current eingelesene tarifZone
                    if (zoneListFromCurrentStation?.Count > 0)
                    {
                        // A non-empty zone list switches the start into zone mode, where the user
                        // picks from ZoneList instead of a station.
                        startParameter.ZoneInsteadOfStation = true;
                        startParameter.ZoneList = zoneListFromCurrentStation.Select(GetDsZone).ToList();

                        // The selected tariff zone is kept only when it appears in the new zone
                        // list.
                        var currentZone = startParameter.ZoneList.FirstOrDefault(z => z.Ident == startParameter.TariffZone?.Ident);

                        if (currentZone == null)
                        {
                            // Clearing the zone makes the user select again from the new list,
                            // instead of keeping a zone that belongs to another price level's
                            // list.
                            startParameter.TariffZone = null;
                        }
                    }
                    else
                    {
                        // Without a start zone list the start is in station mode. The candidate
                        // stations are the assigned stations of every zone in every zone list of
                        // the tariff, with no duplicates removed. Example: list L1 with zone
                        // Z1{s1,s2} and list L2 with zone Z2{s2} gives s1, s2, s2.
                        if (ppTariff.TariffZones?.List != null && ppTariff.TariffZones.List.Any())
                        {
                            // The anonymous pair keeps the list next to each zone, but only the
                            // zone's AssignedStations is projected out.
                            startParameter.PossibleStationIfopts = ppTariff.TariffZones?.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new { tariffZoneList, possibleZone }).SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                        }

                        // On a switch from zone mode back to station mode, the zone data is reset
                        // so that nothing from the previous zone selection remains on the
                        // parameter.
                        if (startParameter.ZoneInsteadOfStation)
                        {
                            //Es ist ein Tarif mit StationsNr LTETARIF
                            startParameter.ZoneInsteadOfStation = false;
                            startParameter.ZoneList = new List<TariffZone>();
                            startParameter.TariffZone = null;
                        }

                    }
                }

                //Optimize check station in pricelevel list: only check if the station changed
                if (!ProductServiceExtension.CheckStationPriceLevelAffiliation(startParameter, priceLevelId) 
                    ||
                    (!ProductServiceExtension.CheckStationPriceLevelAffiliation(startParameter, priceLevelId) &&
                     productItem.Parameters.FirstOrDefault(p => p.SelectedValue is PriceLevelParameter)?.SelectedValue is PriceLevelParameter selectedPriceLevel &&
                     !selectedPriceLevel.UserSelection))
                {
                    // EvaluateStation is awaited only when CheckStationPriceLevelAffiliation
                    // reports that the start does not belong to the current price level. This is
                    // the only place where updatedPriceLevel can become true.
                    var newPriceLevelId = await ProductServiceExtension.EvaluateStation(productGroupType, startParameter, productItem, priceLevelId, this);
                    // Plain string comparison of the ids. An equal id, or null on both sides,
                    // leaves the flag false.
                    if (priceLevelId != newPriceLevelId)
                    {
                        //Save info: change of station lead to change of pricelevel
                        updatedPriceLevel = true;
                    }
                    // The new id is used for the destination lookup, for the product match and
                    // for productItem.PriceLevelId further down.
                    priceLevelId = newPriceLevelId;
                    // productIds is what the product match queries read, so it must get the same
                    // id as the local copy.
                    productIds.PriceLevelId = newPriceLevelId;
                }
            }

            // The destination gets the same zone-or-station treatment as the start, using the
            // price level's DestinationZoneList. Here the price level is not evaluated again; the
            // id left by the start step is used.
            var destParameter = (DestParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Destination)?.SelectedValue;
            if (destParameter != null && priceLevelId != null)
            {
                PriceLevelValueType currentlyAssignedPriceLevel = ppTariff.Parameters.PriceLevels.FirstOrDefault(p => p.Id == priceLevelId);
                if (currentlyAssignedPriceLevel != null)
                {
                    // Looked up by name in the same way as the start list; null when there are no
                    // lists or no list with that name.
                    var zoneListFromCurrentStation1 = ppTariff.TariffZones?.List?.FirstOrDefault(zl => zl.Name == currentlyAssignedPriceLevel.DestinationZoneList)?.TariffZone;
                    if (zoneListFromCurrentStation1 != null && zoneListFromCurrentStation1.Any())
                    {
                        // A non-empty destination zone list switches the destination into zone
                        // mode, with ZoneList built by GetDsZone.
                        destParameter.ZoneInsteadOfStation = true;
                        destParameter.ZoneList = zoneListFromCurrentStation1.Select(GetDsZone).ToList();

                        var currentZone = destParameter.ZoneList.FirstOrDefault(z => z.Ident == destParameter.TariffZone?.Ident);

                        if (currentZone == null)
                        {
                            // A selected destination zone whose Ident is not in the new list is
                            // cleared, so the user has to choose again.
                            destParameter.TariffZone = null;
                        }
                    }
                    else
                    {
                        // In station mode, the destination candidates are, as for the start, every
                        // assigned station of every zone in the tariff, duplicates included.
                        if (ppTariff.TariffZones?.List != null && ppTariff.TariffZones.List.Any())
                        {
                            destParameter.PossibleStationIfopts = ppTariff.TariffZones?.List.SelectMany(tariffZoneList => tariffZoneList.TariffZone, (tariffZoneList, possibleZone) => new { tariffZoneList, possibleZone }).SelectMany(a => a.possibleZone.AssignedStations, (a, assignedStation) => assignedStation).ToList();
                        }

                        if (destParameter.ZoneInsteadOfStation)
                        {
                            //Es ist ein Tarif mit StationsNr LTETARIF
                            destParameter.ZoneInsteadOfStation = false;
                            // Leaving zone mode resets the list and the selected zone together, so
                            // the destination keeps no zone data.
                            destParameter.ZoneList = new List<TariffZone>();
                            destParameter.TariffZone = null;
                        }
                    }
                }
            }
						
            // Building the set enumerates the lazy ref chain from the top and drops duplicate ids.
            var assignedProductRefsList = new HashSet<string>(assignedProductRefs);

            // Gibt es ŸberhaupteinProdukt f¸r den Tarif wo geforderte Gattung, Pricelevel enthalten sind
            var matchedProductsToTariff = ppTariff.Products
                .Where(p => p.GattungId == productIds.GattungsId)
                .Where(p => p.PriceLevelId == productIds.PriceLevelId)
                .Where(p => p.TariffClassId == productIds.TariffClassId)
                .Where(p => p.ValidityId == productIds.ValidityId)
                .Where(p => p.ServiceClassId == productIds.ServiceClassId)
                .Where(p => p.ReductionTypeId == productIds.ReductionId);

            // Einschraenkung der match liste: Pricelevel und validity wird nicht einschraenken, TC ist m÷glich wenn TC besonders selektiert wurde
            matchedProductsToTariff = matchedProductsToTariff
                .Where(p => p.TariffClassId == productIds.TariffClassId);

            // Several matches for the full id set are only logged. Processing continues with the
            // first match.
            if (matchedProductsToTariff.Count() > 1)
            {
                // The log line lists all six ids used by the match, so the ambiguous combination
                // can be found in the tariff data.
                _coreApp.AppLog.Error("Mehr als ein Produkt gefunden GattungId:" + productIds.GattungsId + " PriceLevelId:" + productIds.PriceLevelId + " ValidityId:" + productIds.ValidityId + " TariffClassId:" + productIds.TariffClassId + " ServiceClassId:" + productIds.ServiceClassId + " ReductionId:" + productIds.ReductionId);
            }

            // Given gattungId is not part of matched products list
            if (!matchedProductsToTariff.Any() && !String.IsNullOrWhiteSpace(productIds.GattungsId))
            {
                //Determine the actually checkedInGattungId to search for the pseudo productRef
                var groupedValues = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung).GroupedValues;
                // This runs when no product matches the full id set but a gattung id is selected.
                // It looks for the Gattung parameter's grouped values. Each group pairs a key
                // (Item1) with values (Item2), and the group keyed exactly "pseudo"
                // (case-sensitive comparison) lists the gattungs that a pseudo gattung stands for.
                if (groupedValues?.Count() > 0)
                {
                    var groupedValues2 = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung).GroupedValues.FirstOrDefault(gp => gp.Item1.Equals("pseudo", StringComparison.InvariantCulture));

                    // The search goes on only when the "pseudo" group has at least one value.
                    if (groupedValues2.Item2?.Count() > 0)
                    {
                        // Same filters as the full match except gattung. The first product whose
                        // GattungId is one of the pseudo group's gattungs is taken. Example: no
                        // product exists for selected gattung G0, the pseudo group lists G1 and
                        // G2, and only G2 has a product at these ids, so the G2 product is used.
                        var matchedProductsToTariff1 = ppTariff.Products
                        .Where(p => p.PriceLevelId == productIds.PriceLevelId)
                        .Where(p => p.TariffClassId == productIds.TariffClassId)
                        .Where(p => p.ValidityId == productIds.ValidityId)
                        .Where(p => p.ServiceClassId == productIds.ServiceClassId)
                        .Where(p => p.ReductionTypeId == productIds.ReductionId)
                        .ToList();

                        //find product which is assigned to the selected pseudo gattung id
                        var roadOrPathPseudoProductRef = matchedProductsToTariff1.FirstOrDefault(p => groupedValues2.Item2.FirstOrDefault(groupedParamValue => p.GattungId == ((GattungsParameter)groupedParamValue).Id) != null);

                        // If no product is found here, the match stays empty and the change-driven
                        // search below runs.
                        if (roadOrPathPseudoProductRef != null)
                        {
                            // The match is empty at this point, so the appended product becomes
                            // the first item.
                            matchedProductsToTariff = matchedProductsToTariff.Append(roadOrPathPseudoProductRef);
                            // Keeps productIds in line with the product that was actually chosen.
                            productIds.GattungsId = roadOrPathPseudoProductRef.GattungId;

                            //Update selected value - User will not see the pseudo gattung as selected value but the subsumed one
                            var x = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung);
                            if (x != null)
                            {
                                // The selection becomes the subsumed gattung taken from
                                // PossibleValues; it is null if that gattung is not among the
                                // possible values.
                                x.SelectedValue = productItem.Parameters
                                    .FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung).PossibleValues.OfType<GattungsParameter>().FirstOrDefault(v => v.Id == roadOrPathPseudoProductRef.GattungId);
                            }
                        }
                    }
                }
            }

            // A null here means neither the full match nor the pseudo group found a product.
            var firstItem = matchedProductsToTariff.FirstOrDefault();

            if (productItem != null)
            {

                // Set only when the search driven by the changed parameter finds a product. Only
                // in that case are the other parameters' selections rewritten further down.
                var productFoundBySwitchForChanged = false;
                if (firstItem == null)
                {
                    // Used by the PriceLevel and Via case, which tests each product's PriceLevelId
                    // against this result with Contains.
                    var matchedPriceLevels = MatchingPriceLevels(priceLevelId, productItem.TariffId, productItem.TariffVersion);

                    assignedProductRefsList = new HashSet<string>(productGroupType.AssignedProductRefs.Select(p => p.pricedProductId).ToList());
                    // This search keeps only the gattung id and the changed parameter's new value
                    // fixed. All other dimensions are released, so a change can move the other
                    // selections to whatever product fits.
                    matchedProductsToTariff = ppTariff.Products.Where(p => p.GattungId == productIds.GattungsId);
                    // Each case casts the changed parameter's selected value to its own type and
                    // throws if it has another type. Amount, ItemsAmount, Via_Sprinter_Star and
                    // any type not listed leave the gattung-only set unchanged.
                    switch (changedProductParameter.Type)
                    {
                        case ParamOnScreenTypeType.Gattung:
                            matchedProductsToTariff = matchedProductsToTariff
                                    .Where(p => p.GattungId == ((GattungsParameter)changedProductParameter.SelectedValue).Id).ToList();
                            break;

                        case ParamOnScreenTypeType.ServiceClass:
                            matchedProductsToTariff = matchedProductsToTariff
                                    .Where(p => p.ServiceClassId == ((ServiceClassParameter)changedProductParameter.SelectedValue).Id).ToList();
                            break;
                        case ParamOnScreenTypeType.Validity:
                            matchedProductsToTariff = matchedProductsToTariff
                                    .Where(p => p.ValidityId == ((ValidityParameter)changedProductParameter.SelectedValue).Id).ToList();
                            break;
                        case ParamOnScreenTypeType.PriceLevel:
                        case ParamOnScreenTypeType.Via:
                            // Via is treated like PriceLevel: a product is kept when its price
                            // level is among the matching price levels.
                            matchedProductsToTariff = matchedProductsToTariff.Where(p => matchedPriceLevels.Contains(p.PriceLevelId)).ToList();
                            break;
                        case ParamOnScreenTypeType.TariffClass:
                            matchedProductsToTariff = matchedProductsToTariff
                                    .Where(p => p.TariffClassId == ((TariffClassParameter)changedProductParameter.SelectedValue).Id).ToList();
                            break;
                        case ParamOnScreenTypeType.Reduction:
                            matchedProductsToTariff = matchedProductsToTariff
                                    .Where(p => p.ReductionTypeId == ((ReductionParameter)changedProductParameter.SelectedValue).Id).ToList();
                            break;
                        case ParamOnScreenTypeType.Amount:
                            break;
                        case ParamOnScreenTypeType.ItemsAmount:
                            break;
                        case ParamOnScreenTypeType.Via_Sprinter_Star:
                            break;
                    }

                    // The remaining candidates are narrowed by each other parameter's possible
                    // values, in the order of productItem.Parameters. This stops as soon as
                    // exactly one is left. Example: three products with validities V1, V2 and V3,
                    // and a validity parameter offering V1 and V2, leave two. A service class
                    // offering only S1, which one of them has, leaves one.
                    if (matchedProductsToTariff.Any())
                    {
                        // Amount and ReturnDate are never used for narrowing. A parameter whose
                        // possible values are null or all null is skipped.
                        var possibleParams = productItem.Parameters.Where(p => p.Type != ParamOnScreenTypeType.Amount && p.Type != ParamOnScreenTypeType.ReturnDate && p.PossibleValues != null && p.PossibleValues.Where(mp => mp != null).Any());
                        foreach (var productParameter in possibleParams)
                        {
                            switch (productParameter.Type)
                            {
                                case ParamOnScreenTypeType.Validity:
                                    var valPossibleParameters = productParameter.PossibleValues.OfType<ValidityParameter>();
                                    if (valPossibleParameters.Any())
                                    {
                                        // Each filter is a lazy Where that captures its own typed
                                        // list. Filters with no value of the expected type add
                                        // nothing.
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => valPossibleParameters.FirstOrDefault(pp => pp.Id == p.ValidityId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.PriceLevel:
                                case ParamOnScreenTypeType.Via:
                                    var plPossibleParameters = productParameter.PossibleValues.OfType<PriceLevelParameter>();
                                    if (plPossibleParameters.Any())
                                    {
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => plPossibleParameters.FirstOrDefault(pp => pp.Id == p.PriceLevelId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.TariffClass:
                                    var tcPossibleParameters = productParameter.PossibleValues.OfType<TariffClassParameter>();
                                    if (tcPossibleParameters.Any())
                                    {
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => tcPossibleParameters.FirstOrDefault(pp => pp.Id == p.TariffClassId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.Gattung:
                                    var gattungPossibleParameters = productParameter.PossibleValues.OfType<GattungsParameter>();
                                    if (gattungPossibleParameters.Any())
                                    {
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => gattungPossibleParameters.FirstOrDefault(pp => pp.Id == p.GattungId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.ServiceClass:
                                    var scPossibleParameters = productParameter.PossibleValues.OfType<ServiceClassParameter>();
                                    if (scPossibleParameters.Any())
                                    {
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => scPossibleParameters.FirstOrDefault(pp => pp.Id == p.ServiceClassId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.Reduction:
                                    var redPossibleParameters = productParameter.PossibleValues.OfType<ReductionParameter>();
                                    if (redPossibleParameters.Any())
                                    {
                                        matchedProductsToTariff = matchedProductsToTariff.Where(p => redPossibleParameters.FirstOrDefault(pp => pp.Id == p.ReductionTypeId) != null);
                                    }
                                    break;
                                case ParamOnScreenTypeType.ReturnDate:
                                    // skip
                                    break;
                            }

                            // This break leaves the foreach; the breaks inside the switch only
                            // leave the switch. An empty result does not stop the loop, and later
                            // filters keep it empty.
                            if (matchedProductsToTariff.Count() == 1)
                            {
                                // only one product found, we are done
                                break;
                            }
                        }
                    }

                    // Null when the search leaves no candidate. In that case the item keeps its
                    // ids and none of the updates below run.
                    firstItem = matchedProductsToTariff.FirstOrDefault();
                    if (firstItem != null)
                    {
                        productFoundBySwitchForChanged = true;
                    }
                }


                if (firstItem != null)
                {
                    // The chosen product's ids are written into the item. ProductRefId identifies
                    // the product itself.
                    productItem.GattungId = firstItem.GattungId;
                    // A non-blank price level id, possibly the one from the station evaluation,
                    // wins over the product's own price level.
                    productItem.PriceLevelId = !string.IsNullOrWhiteSpace(priceLevelId) ? priceLevelId : firstItem.PriceLevelId;
                    productItem.TariffId = productItem.TariffId;
                    productItem.TariffVersion = productItem.TariffVersion;
                    productItem.ProductRefId = firstItem.Id;

                    // The ReturnBegin parameter is updated from the validity of the chosen
                    // product, using the time service.
                    var beginParameter = (BeginParameter)productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ReturnBegin)?.SelectedValue;
                    var currentValidity = ppTariff.Parameters.Validities.FirstOrDefault(v => v.Id == firstItem.ValidityId);
                    if (beginParameter != null && currentValidity != null)
                    {
                        beginParameter.UpdateWithValidity(currentValidity, _timeService);
                    }

                    // FilteredValues lists the gattungs that have a product at the current price
                    // level, tariff class, validity and service class; reduction is not filtered.
                    // They come in tariff product order without repeats. Example: products with
                    // gattungs G1, G2, G1 and possible values G1, G2, G3 give [G1, G2].
                    ProductParameterApp productRefParm = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung);
                    if (productRefParm != null)
                    {
                        IEnumerable<PricedProductRefType> products = ppTariff.Products
                            .Where(p => p.PriceLevelId == productIds.PriceLevelId)
                            .Where(p => p.TariffClassId == productIds.TariffClassId)
                            .Where(p => p.ValidityId == productIds.ValidityId)
                            .Where(p => p.ServiceClassId == productIds.ServiceClassId); 

                        var possibleGattungParameters = productRefParm.PossibleValues.OfType<GattungsParameter>(); 
                        List<ParameterValueApp> filteredItems = new List<ParameterValueApp>(); 
                        foreach (var product in products.ToList())
                        {
                            GattungsParameter filteredGattung = possibleGattungParameters.FirstOrDefault(v => v.Id == product.GattungId);
                            // Adds a gattung only when it is a possible value and not already in
                            // the list, which is checked by id.
                            if (filteredGattung != null && filteredItems.FirstOrDefault(fv => (fv as GattungsParameter)?.Id == filteredGattung.Id) == null)
                            {
                                filteredItems.Add(filteredGattung);
                            }
                        }

                        // The list is rebuilt on every call and replaces the previous filtered
                        // values.
                        productRefParm.FilteredValues = filteredItems;
                    }

                    // Each tariff class option is priced from the first product that matches the
                    // chosen product on gattung, price level, validity and service class and has
                    // that tariff class. Options without such a product keep their previous Price.
                    ProductParameterApp tariffClassParm = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.TariffClass);
                    if (tariffClassParm != null)
                    {
                        IEnumerable<TariffClassParameter> tariffClassPossibleParameters = tariffClassParm.PossibleValues.OfType<TariffClassParameter>();
                        foreach (var possibleTcParameter in tariffClassPossibleParameters)
                        {
                            var tcProducts = ppTariff.Products
                                .Where(p => p.GattungId == firstItem.GattungId)
                                .Where(p => p.PriceLevelId == firstItem.PriceLevelId)
                                .Where(p => p.TariffClassId == possibleTcParameter.Id)
                                .Where(p => p.ValidityId == firstItem.ValidityId)
                                .Where(p => p.ServiceClassId == firstItem.ServiceClassId).ToList();

                            PricedProductRefType tcProductRef = tcProducts.FirstOrDefault();
                            if (tcProductRef != null)
                            {
                                var pricedDetail = GetProduct(tcProductRef.PriceLevelId, tcProductRef.GattungId, productItem.TariffId, productItem.TariffVersion);
                                // A missing priced detail or price sets the option's price to 0.
                                var amount = pricedDetail?.Price?.Amount ?? 0.0M;
                                possibleTcParameter.Price = amount;
                            }
                        }
                    }


                    //Logic for adding price information for validities (used in NavigationListFragment)
                    ProductParameterApp valProdParam = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Validity);
                    // Validity options are priced in the same way, with tariff class held fixed
                    // and validity varied. A missing price gives 0, and options without a product
                    // keep their old Price.
                    if (valProdParam != null)
                    {
                        IEnumerable<ValidityParameter> valPossibleParameters = valProdParam.PossibleValues.OfType<ValidityParameter>();
                        foreach (var possibleValParameter in valPossibleParameters)
                        {
                            var valProducts = ppTariff.Products
                                .Where(p => p.GattungId == firstItem.GattungId)
                                .Where(p => p.PriceLevelId == firstItem.PriceLevelId)
                                .Where(p => p.TariffClassId == firstItem.TariffClassId)
                                .Where(p => p.ValidityId == possibleValParameter.Id)
                                .Where(p => p.ServiceClassId == firstItem.ServiceClassId).ToList();

                            PricedProductRefType valProductRef = valProducts.FirstOrDefault();
                            if (valProductRef != null)
                            {
                                var pricedDetail = GetProduct(valProductRef.PriceLevelId, valProductRef.GattungId, productItem.TariffId, productItem.TariffVersion);
                                var amount = pricedDetail?.Price?.Amount ?? 0.0M;
                                possibleValParameter.Price = amount;
                            }
                        }
                    }

                    // Fill corresponding parameter for more information
                    var returnDateParameter = productItem.GetParameter(ParamOnScreenTypeType.ReturnDate) as ReturnDateParameter;
                    // The return date range runs from the current server date up to the date
                    // returned by PrepareMaxDate for that date. MaxCount and TimeUnit, from the
                    // validity's purchase-in-advance settings, are assigned before PrepareMaxDate
                    // is called.
                    if (returnDateParameter != null)
                    {
                        var validityVal = ppTariff.Parameters.Validities.FirstOrDefault(v => v.Id == firstItem.ValidityId);
                        if (validityVal != null)
                        {
                            returnDateParameter.MaxCount = validityVal.PurchaseInAdvance.MaxCount;
                            returnDateParameter.TimeUnit = validityVal.PurchaseInAdvance.TimeUnit;
                            returnDateParameter.MinDate = _timeService.CurrentServerTime.Date;
                            var serverCurrentServerDate = _timeService.CurrentServerTime.Date;

                            returnDateParameter.MaxDate = (returnDateParameter.PrepareMaxDate(serverCurrentServerDate)).Date;
                        }
                    }

                    // We found a matching product change the parameters IDs
                    if (productFoundBySwitchForChanged)
                    {
                        // After the change-driven search, every other parameter is reselected to
                        // the value with the chosen product's id. The changed parameter is skipped
                        // so the user's choice stays. An id that is not among a parameter's
                        // possible values sets that selection to null.
                        if (productItem.Parameters != null)
                        {
                            foreach (var productParameter in productItem.Parameters)
                            {
                                if (productParameter.Type == changedProductParameter.Type)
                                {
                                    continue;
                                }

                                switch (productParameter.Type)
                                {
                                    // Do not handle this parameters
                                    case ParamOnScreenTypeType.Amount:
                                    case ParamOnScreenTypeType.ItemsAmount:
                                    case ParamOnScreenTypeType.Via_Sprinter_Star:
                                        break;
                                    case ParamOnScreenTypeType.Gattung:
                                        var gattung = productParameter.PossibleValues.OfType<GattungsParameter>().FirstOrDefault(v => v.Id == firstItem.GattungId);
                                        // The first Gattung parameter of the item is the one
                                        // updated. A missing one skips to the next parameter.
                                        var gattungprod = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gattung);
                                        if (gattungprod == null)
                                        {
                                            continue;
                                        }
                                        gattungprod.SelectedValue = gattung;
                                        break;
                                    case ParamOnScreenTypeType.ServiceClass:
                                        ServiceClassParameter serviceClass =
                                            productParameter.PossibleValues.OfType<ServiceClassParameter>()
                                                .FirstOrDefault(v => v.Id == firstItem.ServiceClassId);
                                        ProductParameterApp serviceClassProduct = productItem.Parameters.FirstOrDefault(
                                            p => p.Type == ParamOnScreenTypeType.ServiceClass);
                                        if (serviceClassProduct == null)
                                        {
                                            continue;
                                        }
                                        serviceClassProduct.SelectedValue = serviceClass;
                                        break;
                                    case ParamOnScreenTypeType.Reduction:
                                        ReductionParameter reductionVal = null;
                                        // A product with a blank reduction id selects the tariff's
                                        // default reduction type, one with both DefaultSpecified
                                        // and Default set. If there is none, the selection is
                                        // cleared to null.
                                        if(string.IsNullOrWhiteSpace(firstItem.ReductionTypeId))
                                        {
                                            var defaultReductionType = ppTariff.Parameters.ReductionTypes.FirstOrDefault(rt => rt.DefaultSpecified && rt.Default);

                                            if (defaultReductionType != null)
                                            {
                                                reductionVal = productParameter.PossibleValues.OfType<ReductionParameter>().FirstOrDefault(v => v.Id == defaultReductionType.Id);
                                            }
                                        } else
                                        {
                                            // Otherwise the reduction whose id equals the
                                            // product's ReductionTypeId is selected, or null if it
                                            // is not a possible value.
                                            reductionVal = productParameter.PossibleValues.OfType<ReductionParameter>().FirstOrDefault(v => v.Id == firstItem.ReductionTypeId);
                                        }
                                                                              
                                        
                                        ProductParameterApp reductionProduct = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Reduction);
                                        if (reductionProduct == null)
                                        {
                                            continue;
                                        }
                                        reductionProduct.SelectedValue = reductionVal;

                                        break;
                                    case ParamOnScreenTypeType.Validity:
                                        ValidityParameter validity = productParameter.PossibleValues.OfType<ValidityParameter>().FirstOrDefault(v => v.Id == firstItem.ValidityId);
                                        ProductParameterApp validityProduct = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Validity);
                                        if (validityProduct == null)
                                        {
                                            continue;
                                        }
                                        validityProduct.SelectedValue = validity;
                                        break;
                                    case ParamOnScreenTypeType.PriceLevel:
                                    case ParamOnScreenTypeType.Via:
                                        // Selects the first possible value whose id is among the
                                        // matching price levels of the product's price level.
                                        // Targeting by productParameter.Type lets PriceLevel and
                                        // Via each update their own parameter.
                                        var matchedPriceLevels = MatchingPriceLevels(firstItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
                                        var priceLevelVal = productParameter.PossibleValues.OfType<PriceLevelParameter>().FirstOrDefault(v => matchedPriceLevels.Contains(v.Id));
                                        ProductParameterApp priceLevelProduct = productItem.Parameters.FirstOrDefault(p => p.Type == productParameter.Type);
                                        if (priceLevelProduct == null)
                                        {
                                            continue;
                                        }
                                        priceLevelProduct.SelectedValue = priceLevelVal;
                                        break;
                                    case ParamOnScreenTypeType.TariffClass:
                                        TariffClassParameter tariffClass = productParameter.PossibleValues.OfType<TariffClassParameter>()
                                                .FirstOrDefault(v => v.Id == firstItem.TariffClassId);
                                        ProductParameterApp tariffClassProduct = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.TariffClass);
                                        // Unlike the other cases this uses an if rather than
                                        // continue, which has the same effect because nothing
                                        // follows in the loop body.
                                        if (tariffClassProduct != null)
                                        {
                                            tariffClassProduct.SelectedValue = tariffClass;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // The returned value comes from the PriceLevel selection, then the Via selection as
            // ViaParameter, then the Via selection as PriceLevelParameter. The cast throws if the
            // PriceLevel selection is of another type, and the assignment compiles only because
            // ViaParameter is assignable to PriceLevelParameter.
            PriceLevelParameter priceLevel = (PriceLevelParameter)productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.PriceLevel)?.SelectedValue;
            if (priceLevel == null)
            {
                priceLevel = productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Via)?.SelectedValue as ViaParameter;
                if (priceLevel == null)
                {
                    priceLevel = productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Via)?.SelectedValue as PriceLevelParameter;
                }
            }

            // Example: the start changes and EvaluateStation turns price level P1 into P2, so the
            // P2 selection is returned. If the start stays in P1, null is returned.
            var updatedPriceLevelParam = updatedPriceLevel ? priceLevel : null;

            return (productItem, updatedPriceLevelParam);

        }

        /// <summary>
        /// A zone of the tariff's zone lists as the start or destination parameter lists it.
        /// </summary>
        private static TariffZone GetDsZone(TariffZoneType tariffZone)
        {
            // Ident takes the tariff zone's Id, which is what the kept-zone checks above compare.
            // AssignedStations is copied into a new list, and a null list stays null.
            return new TariffZone { Ident = tariffZone.Id, Name = tariffZone.Name, AssignedStations = tariffZone.AssignedStations?.ToList() };
        }
    }
}
