using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp.Contracts;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        public async Task<IEnumerable<(ProductPresentationGroup groupProductPresentationGroup, IEnumerable<(ProductGroupType productGroupType, int totalDays, int stPerUnit, string tariffId, DateTime tariffVersion)>, IEnumerable<PricedProduct> pricedProducts)>> GetAllAvailableProductGroups
            (Station startStation = null
            , Station destinationStation = null
            , TariffZone startZone = null
            , TariffZone destinationZone = null
            , IEnumerable<PricedProduct> relationProducts = null
            , IEnumerable<(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)> filter = null)
        {
            #region Normalization

            // If no destination is provided, the search will be for a single station or zone (single product)
            // Except: both are provided, then it is just an empty string for an "open destination search".
            if (startStation != null)
            {
                // Startstation available
                if (destinationStation == null)
                {
                    // But destinationstation is not available
                    // It means, single station search in startstation!
                    destinationStation = startStation;
                }
            }
            else if (startZone != null)
            {
                // A zone is only copied when there is no start station, so a station start leaves
                // a missing destination zone null.
                if (destinationZone == null)
                {
                    destinationZone = startZone;
                }
            }

            #endregion

            // Try to find single tariff point entries for both name zones
            // This will return the correct result in most cases
            var relationProductsResponse
                = new List<ValueTuple<ProductPresentationGroup, IEnumerable<ValueTuple<ProductGroupType, int, int, string, DateTime>>, IEnumerable<PricedProduct>>>();

            var searchTerms = new List<string>();

            string startStationId = "";
            string startZoneId = "";
            string destStationId = "";
            string destZoneId = "";
            if (!String.IsNullOrWhiteSpace(startStation?.Ident))
            {
                startStationId = startStation?.Ident;
                searchTerms.Add(startStation?.Ident);
            }

            // A zone with exactly one assigned station is searched by that station's id, not the
            // zone id. This is because the tariff point search finds the station entry more
            // reliably. zoneId still records the zone ident for the later name match.
            if (startZone?.AssignedStations?.Count == 1 && !String.IsNullOrWhiteSpace(startZone?.AssignedStations?.FirstOrDefault()))
            {
                startZoneId = startZone?.Ident;
                searchTerms.Add(startZone?.AssignedStations?.FirstOrDefault());
            }
            else if (!String.IsNullOrWhiteSpace(startZone?.Ident))
            {
                startZoneId = startZone?.Ident;
                searchTerms.Add(startZone?.Ident);
            }

            if (!String.IsNullOrWhiteSpace(destinationStation?.Ident))
            {
                destStationId = destinationStation?.Ident;
                searchTerms.Add(destinationStation?.Ident);
            }

            if (destinationZone?.AssignedStations?.Count == 1 && !String.IsNullOrWhiteSpace(destinationZone?.AssignedStations?.FirstOrDefault()))
            {
                destZoneId = destinationZone?.Ident;
                searchTerms.Add(destinationZone?.AssignedStations?.FirstOrDefault());
            }
            else if (!String.IsNullOrWhiteSpace(destinationZone?.Ident))
            {
                destZoneId = destinationZone?.Ident;
                searchTerms.Add(destinationZone?.Ident);
            }


            // Find TAriff points
            bool tariffIdsFound = false;
            // This stays null when the caller passes relationProducts or there is nothing to
            // search. The search block below then only runs on caller products.
            IEnumerable<TariffPoint> tariffPointSearchRespone = null;
            // Caller-supplied relation products skip the tariff point and product lookups
            // entirely.
            if (relationProducts == null && searchTerms.Any())
            {
                var searchResult = await _vasWebApi.ProductSearchApi.TariffPoints(_timeService.CurrentServerTime
                    , new TariffPointSearch()
                    {
                        SearchTerms = searchTerms
                    });

                tariffIdsFound = searchResult.Success;
                tariffPointSearchRespone = searchResult.Content;
            }


            // Create query paramters and request related products
            if ((tariffIdsFound && tariffPointSearchRespone != null) || relationProducts != null)
            {
                if (relationProducts == null)
                {
                    // Determine from
                    // Try to determine the zone station
                    // 1. guess by direct name determination. Only possible if it is not part of the assigned station list
                    TariffPoint from = tariffPointSearchRespone?.FirstOrDefault(tp => tp.Tariffzone?.Ident?.Equals(startZoneId, StringComparison.OrdinalIgnoreCase) == true);
                    if (from == null)
                    {
                        // 2. guess by the zone's short description
                        from = tariffPointSearchRespone?.FirstOrDefault(tp => tp.Tariffzone?.ShortDescription?.Equals(startZoneId, StringComparison.OrdinalIgnoreCase) == true);
                    }

                    if (!String.IsNullOrWhiteSpace(startZoneId))
                    {
                        bool stationFound = false;
                        // Not found or found but it was the wrong entry: station instead of zone
                        // Now check if the entry was not found or found but the structure was not correct)
                        if (startZone?.AssignedStations?.Count == 1)
                        {
                            // 3. It was a zone and it is an entry with a single station, chances are that it was the station entry and we have to try to find an entry with the zone
                            // Attempt to find a zone entry
                            var assignedStationsIfopt
                                = startZone.AssignedStations.FirstOrDefault(sa => !String.IsNullOrWhiteSpace(sa));
                            // A zone with a single assigned station is resolved by comparing
                            // IFOPTs on country, municipality and stop. The result replaces any
                            // name match even when nothing is found, so from can end up null here.
                            if (!String.IsNullOrWhiteSpace(assignedStationsIfopt))
                            {
                                from = tariffPointSearchRespone
                                    .FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, assignedStationsIfopt));
                                stationFound = true;
                            }
                        }

                        if (!stationFound)
                        {
                            // Still no zone entry found, try to determine it by station from the current tariff if it is not the same as the direct mentioned station by the user
                            var distinctStartZones = tariffPointSearchRespone
                                               .Where(tp => tp.Tariffzone != null && !String.IsNullOrWhiteSpace(tp.Tariffzone.Ifopt)) // Must have zone information
                                               .GroupBy(g => g.Tariffzone)
                                               .Select(f => f.First());

                            // Without a station shortcut, the candidates are the first tariff
                            // point for each distinct tariff zone that has an IFOPT.
                            if (distinctStartZones?.Count() > 0)
                            {
                                var tariffId = startZone?.Pv;
                                if (tariffId != null)
                                {
                                    // If possible, use the travel time guessed station
                                    distinctStartZones = distinctStartZones.Where(t => tariffId.Equals(t.Pv, StringComparison.OrdinalIgnoreCase));

                                    // Try to determine it by station if the user did not mention an explicit station
                                    if (startZone?.AssignedStations.Count > 1)
                                    {
                                        string startIfopt = startZone?.AssignedStations?.FirstOrDefault(si => !String.IsNullOrWhiteSpace(si));
                                        if (startIfopt != null)
                                        {
                                            from = distinctStartZones.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, startIfopt));
                                        }
                                    }
                                }

                                // The last fallback only runs when nothing else matched. It picks
                                // the candidate whose zone IFOPT equals the start station's zone
                                // ident; with no start station this compares against null.
                                if (from == null)
                                {
                                    // Still not found, take the first start zone of the station
                                    from = distinctStartZones.FirstOrDefault(dz => dz.Tariffzone.Ident == startStation?.Zone);
                                }
                            }
                        }
                    }

                    // 4. A station picked without a zone is its own tariff point.
                    from ??= tariffPointSearchRespone?.FirstOrDefault(tp => !String.IsNullOrWhiteSpace(startStationId) && tp.Station?.Ident == startStationId);

                    // Try to determine the zone station for destination
                    // 1. guess by direct name determination. Only possible if it is not part of the assigned station list
                    TariffPoint to = tariffPointSearchRespone?.FirstOrDefault(tp => tp.Tariffzone?.Ident?.Equals(destZoneId, StringComparison.OrdinalIgnoreCase) == true);
                    if (to == null)
                    {
                        // 2. guess by the zone's short description
                        to = tariffPointSearchRespone?.FirstOrDefault(tp => tp.Tariffzone?.ShortDescription?.Equals(destZoneId, StringComparison.OrdinalIgnoreCase) == true);
                    }

                    if (!String.IsNullOrWhiteSpace(destZoneId))
                    {
                        bool stationFound = false;
                        // Not found or found but it was the wrong entry: station instead of zone
                        // Now check if the entry was not found or found but the structure was not correct)
                        if (destinationZone?.AssignedStations?.Count == 1)
                        {
                            // 3. It was a zone and it is an entry with a single station, chances are that it was the station entry and we have to try to find an entry with the zone
                            // Attempt to find a zone entry
                            var assignedStationsIfopt
                                = destinationZone.AssignedStations.FirstOrDefault(sa => !String.IsNullOrWhiteSpace(sa));
                            if (!String.IsNullOrWhiteSpace(assignedStationsIfopt))
                            {
                                to = tariffPointSearchRespone
                                    .FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, assignedStationsIfopt));
                                stationFound = true;
                            }
                        }

                        if (!stationFound)
                        {
                            // Still no zone entry found, try to determine it by station from the current tariff if it is not the same as the direct mentioned station by the user
                            var distinctStartZones = tariffPointSearchRespone
                                               .Where(tp => tp.Tariffzone != null && !String.IsNullOrWhiteSpace(tp.Tariffzone.Ifopt)) // Must have zone information
                                               .GroupBy(g => g.Tariffzone)
                                               .Select(f => f.First());

                            if (distinctStartZones?.Count() > 0)
                            {
                                var tariffId = destinationZone?.Pv;
                                if (tariffId != null)
                                {
                                    // If possible, use the travel time guessed station
                                    distinctStartZones = distinctStartZones.Where(t => tariffId.Equals(t.Pv, StringComparison.OrdinalIgnoreCase));

                                    // Try to determine it by station if the user did not mention an explicit station
                                    if (destinationZone?.AssignedStations.Count > 1)
                                    {
                                        string destinationIfopt = destinationZone?.AssignedStations?.FirstOrDefault(si => !String.IsNullOrWhiteSpace(si));
                                        if (destinationIfopt != null)
                                        {
                                            to = distinctStartZones.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, destinationIfopt));
                                        }
                                    }
                                }

                                // It uses destinationStation, which was set to the start station
                                // earlier when no destination was given.
                                if (to == null)
                                {
                                    // Still not found, take the first start zone of the station
                                    to = distinctStartZones.FirstOrDefault(dz => dz.Tariffzone.Ident == destinationStation?.Zone);
                                }
                            }
                        }
                    }

                    to ??= tariffPointSearchRespone?.FirstOrDefault(tp => !String.IsNullOrWhiteSpace(destStationId) && tp.Station?.Ident == destStationId);

                    // Determine the selected filter, only filter the result if not all products shall be returned
                    var parameters = new Relation()
                    {
                        From = from,
                        To = to,
                        GetFlatProducts = !_productServiceConfig.UsesTicketShopWithOnlyPauschalTickets
                    };

                    // Signed-in users get user-specific prices from the authenticated endpoint,
                    // and everyone else gets the anonymous endpoint. A failed call returns its
                    // Content as-is. If that is null, the result list stays empty.
                    if (TicketingService?.Session?.User != null)
                    {
                        var relationProductsResult = await _vasWebApi.ProductSearchApi.RelationProducts(_timeService.CurrentServerTime, parameters);
                        relationProducts = relationProductsResult.Content;
                    }
                    else
                    {
                        var relationProductsResult = await _vasWebApi.ProductSearchApi.RelationProductsAnonymous(_timeService.CurrentServerTime, parameters);
                        relationProducts = relationProductsResult.Content;
                    }
                }

                if (relationProducts != null)
                {
                    var possibleProductGroupTypes = new List<(ProductPresentationGroup, int, int, string, DateTime, ProductGroupType, PricedProduct)>();

                    IEnumerable<PricedProduct> searchProducts = relationProducts;

                    // If a filter for specific products is provided and not empty just return the products matching the filter
                    if (filter != null && filter.Any())
                    {
                        // A non-empty filter narrows the server result to products matching the
                        // given group type, tariff and version triples before mapping.
                        searchProducts = FilterPricedProductsForProductGroups(filter, relationProducts);
                    }

                    foreach (var pricedProduct in searchProducts)
                    {
                        string gattungId = pricedProduct.IdentExternal;
                        string priceLevelId = pricedProduct.Price.PriceLevelIdent;
                        string tariffId = pricedProduct.Pv;
                        // The server version may not match a configured app tariff exactly, so the
                        // version used for the lookup is resolved through
                        // GetPossibleTariffVersion.
                        DateTime tariffVersion = GetPossibleTariffVersion(tariffId, pricedProduct.Tariffversion);
                        IEnumerable<string> matchingPriceLevels = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);
                        var appTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);

                        // A product matches by its gattung id and by price level. A blank price
                        // level from the server accepts every level. Otherwise the exact level or
                        // one of the levels mapped for this tariff version is accepted. A null
                        // appTariff skips the product.
                        var pricedProducts = appTariff?.Products.Where(p => p.GattungId == gattungId && (String.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId || matchingPriceLevels.Contains(p.PriceLevelId))).ToList();

                        if (pricedProducts != null)
                        {
                            foreach (var pricedproductRef in pricedProducts)
                            {
                                ProductGroupType productGroupType = null;

                                int pos = 0;
                                int productig = 0;

                                #region Find assigned group

                                var iFilteredProducts = filter != null && filter.Any() ? filter.Select(f => f.Item1).ToList() : null;
                                // When a non-empty filter is given, only the group types named in
                                // the filter are searched. Without one, or with an empty one, the
                                // tariff's own groups are searched.
                                var iProducts = iFilteredProducts ?? ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion)?.ProductGroups.ToList();

                                // The first group type that references the product wins. A product
                                // referenced by several groups is counted only in the group that
                                // comes first in the list.
                                foreach (var productGroup in iProducts)
                                {
                                    if (productGroup.AssignedProductRefs != null)
                                    {
                                        var result = productGroup.AssignedProductRefs.Any(assignedProduct => assignedProduct.pricedProductId == pricedproductRef.Id);

                                        if (result)
                                        {
                                            productGroupType = productGroup;
                                            break;
                                        }
                                    }
                                }

                                #endregion

                                if (productGroupType != null)
                                {
                                    // Find presentation group
                                    var presentationGroup = FindProductGroup(productGroupType.Id, pricedProduct.Pv);
                                    // Passes, add-ons, regional passes and compare tickets are
                                    // left out of this search result even when a matching group
                                    // exists.
                                    if (presentationGroup != null && presentationGroup.Type != ProductPresentationGroupType.Passes && presentationGroup.Type != ProductPresentationGroupType.AddOns && presentationGroup.Type != ProductPresentationGroupType.PassesRegional && presentationGroup.Type != ProductPresentationGroupType.CompareTickets)
                                    {
                                        var productRef = presentationGroup.ProductGroupRefs.FirstOrDefault(p => p.Value == productGroupType?.Id && p.TariffId == tariffId);
                                        // With no matching reference for this tariff, the entry is
                                        // still added, with pos and productig left at 0. It then
                                        // sorts ahead of every positioned entry.
                                        if (productRef != null)
                                        {
                                            pos = presentationGroup.Pos;
                                            productig = productRef.Pos;
                                        }

                                        possibleProductGroupTypes.Add((presentationGroup, pos, productig, tariffId, tariffVersion, productGroupType, pricedProduct));
                                    }
                                }
                            }
                        }
                    }

                    // Groups are formed after sorting by presentation-group position, then by
                    // product position inside the group, so each group keeps its entries in
                    // display order. GroupBy keeps the order in which each key first appears, so
                    // groups also come out by the lowest group position.
                    var productResult = possibleProductGroupTypes.OrderBy(p => p.Item2).ThenBy(p => p.Item3).GroupBy(g => g.Item1);

                    var resultEntries = productResult.ToList();
                    foreach (var entry in resultEntries)
                    {
                        // Distinct on the tuple removes duplicates when several reference products
                        // map to the same group type with the same positions and tariff. The same
                        // priced product can be added once per matching reference, so it is made
                        // distinct here as well.
                        var productGroupTypes = entry.Select(gp => (gp.Item6, gp.Item2, gp.Item3, gp.Item4, gp.Item5)).Distinct();
                        var pricedProducts = entry.Select(gp => gp.Item7).Distinct();

                        relationProductsResponse.Add((entry.Key, productGroupTypes, pricedProducts));
                    }

                    //Temp order
                    var newResult = relationProductsResponse
                        .OrderBy(p => p.Item2.Min((pgt) => pgt.Item3))
                        .Distinct();
                    relationProductsResponse = newResult.ToList();
                }
            }

            return relationProductsResponse;
        }
    }
}
