/*
 * Resolves the station or tariff zone for a start or destination product parameter and writes it
 * onto that parameter's first possible value, which is then returned. Lookup runs in priority
 * order: a station identifier, then a station name, then stations near a location filtered by
 * allowed IFOPTs and zones, and finally a tariff-zone ident. That ident is matched either in the
 * selected parameter's own zone list or through the tariff-point search web API checked against
 * the product presentation's tariffs. Possible values are built first if the list is empty, and a
 * limited price level replaces the allowed-zone list before the found station is checked against
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using StartParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.StartParameter;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Returns null for parameter types other than start or destination; otherwise returns the
        /// first possible value, which is null when no possible values could be built.
        /// </summary>
        private async Task<ParameterValueApp> CreateStationIfApplicable(string tariffZoneIdent, string tariffId, ProductParameterApp productParameter, string stationIfopt, string stationIdent, string stationName, ILocation location, ProductGroupType productGroupType, DateTime tariffVersion, string limitedPriceLevel, IEnumerable<PricedProduct>? webApiProducts)
        {
            // Only start and destination parameters carry a station, so other types leave the
            // parameter untouched.
            if (productParameter.Type != ParamOnScreenTypeType.Start && productParameter.Type != ParamOnScreenTypeType.Ziel)
                return null;

            Station station = null;
            TariffZone tariffZone = null;

            if (!string.IsNullOrWhiteSpace(stationIfopt) || !string.IsNullOrWhiteSpace(stationIdent))
            {
                // The IFOPT wins when both are given: with IFOPT "X" and ident "Y" the cache is
                // asked for "X".
                var ident = !string.IsNullOrWhiteSpace(stationIfopt) ? stationIfopt : stationIdent;
                station = await _stationCache.GetStationById(ident);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(stationName))
                {
                    var stations = await _stationCache.GetStationsByName(stationName);
                    // Only the first name match is used, and a null result list leaves the station
                    // null.
                    station = stations?.FirstOrDefault();
                }
                else
                {
                    if (location != null)
                    {
                        var stations = await _stationCache.GetStationsNear(location.Latitude, location.Longitude, _productServiceConfig.StationSearchRadius);

                        if (productParameter.SelectedValue is StartParameter selectedStartParameter)
                        {
                            // Filter map stations based on possible ifopts first
                            if (selectedStartParameter.PossibleStationIfopts?.Count > 0)
                            {
                                var list = new List<Station>();

                                foreach (var stat in stations)
                                {
                                    // Each station's IFOPT is cut down to its country and
                                    // stop-area parts, so the comparison ignores any finer
                                    // components of the identifier.
                                    var ifopt = IfoptHelper.GetElements(stat.Ifopt, IfoptComponents.Country, IfoptComponents.StopArea);
                                    if (selectedStartParameter.PossibleStationIfopts.Contains(ifopt))
                                        list.Add(stat);
                                }

                                // If no nearby station matches, the list becomes empty and no
                                // station is picked from the location.
                                stations = list;
                            }

                            // Then you filter based on the zone
                            if ((selectedStartParameter.StationsByZoneIdListRef?.Count > 0
                                || (productParameter.PossibleValues?.FirstOrDefault() is StartParameter possibleStartParameter
                                && possibleStartParameter.StationsByZoneIdListRef?.Count > 0)))
                            {
                                // The zone filter uses the selected StartParameter if its zone
                                // list is non-empty, else the first possible value. If no nearby station lies in
                                // an allowed zone, station stays null.
                                var param = selectedStartParameter.StationsByZoneIdListRef?.Count > 0
                                    ? selectedStartParameter
                                    : productParameter.PossibleValues?.FirstOrDefault() as StartParameter;

                                // Stations are checked in the order the cache returned them, and
                                // the first one in an allowed zone is taken.
                                foreach (var station1 in stations)
                                {
                                    // The FirstOrDefault check works as a membership test, so a
                                    // station whose zone is null never matches, even if the list
                                    // holds a null.
                                    if (param != null && param.StationsByZoneIdListRef.FirstOrDefault(z => z == station1.Zone) != null)
                                    {
                                        station = station1;
                                        break;
                                    }
                                }
                            }
                            else
                                station = stations.FirstOrDefault();
                        }
                        else
                            station = stations.FirstOrDefault();
                    }
                    else
                    {
                        // This branch is reached only when no IFOPT, ident, name or location was
                        // supplied.
                        if (!string.IsNullOrWhiteSpace(tariffZoneIdent))
                        {
                            var tariffZoneParam = productParameter.SelectedValue as IStationParameter;
                            if (tariffZoneParam != null && tariffZoneParam.ZoneInsteadOfStation && tariffZoneParam.ZoneList?.Count > 0)
                            {
                                // When the selected value shows zones instead of stations, the
                                // zone comes from its own list; if no ident matches, the tariff
                                // zone stays null.
                                tariffZone = tariffZoneParam.ZoneList.FirstOrDefault(z => z.Ident == tariffZoneIdent);
                            }
                            else
                            {
                                var tariffPointSearch = new TariffPointSearch
                                {
                                    SearchTerms = new List<string> { tariffZoneIdent }
                                };

                                // The zone ident is sent as the only search term, dated with the
                                // current server time.
                                var tariffPointsApiResult = await _vasWebApi.ProductSearchApi.TariffPoints(_timeService.CurrentServerTime, tariffPointSearch);
                                TariffPoint tariffPoint = null;
                                if (tariffPointsApiResult.Success && tariffPointsApiResult.Content.Any())
                                {
                                    tariffPoint = tariffPointsApiResult.Content.FirstOrDefault();
                                    var zoneName = tariffPoint.Tariffzone.Description;

                                    // Find tariff from out this product in the PP
                                    var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.TariffZones.List.FirstOrDefault(tzl => t.TariffZones.Value == tzl.Value)?.TariffZone.FirstOrDefault(tz => tz.Id == tariffPoint.Tariffzone.Ident) != null) ?? ProductPresentation.Tariffs.First();
                                    var tariffZoneFromProductPresentation = tariff.TariffZones?.List?.FirstOrDefault(tzl => tzl.Value == tariff.TariffZones.Value)?.TariffZone?.FirstOrDefault(tz => tz.Id == tariffPoint.Tariffzone.Ident);

                                    // Keeps one tariff point per distinct Tariffzone, with
                                    // equality decided by the Tariffzone type itself.
                                    var tariffPoints = tariffPointsApiResult.Content.GroupBy(g => g.Tariffzone).Select(f => f.First());
                                    // If the zone is absent from the presentation, the first API
                                    // point and its API description are kept unchanged.
                                    if (tariffZoneFromProductPresentation != null && tariffPoints.Count() > 0)
                                    {
                                        // It first find the main TariffZone(based on the Description) and after that any tariffZone based in the ShortDescription or Description of the AdditionalTariffZones to be able to find some zones like zone-1
                                        tariffPoint = tariffPoints.FirstOrDefault(tp => tariffZoneFromProductPresentation.Name.Contains(tp.Tariffzone.Description) ||
                                                                                        tariffZoneFromProductPresentation.Name.Contains(tp.Tariffzone.ShortDescription) ||
                                                                                        tp.AdditionalTariffzones?.FirstOrDefault(az => tariffZoneFromProductPresentation.Name.Contains(az.Description)) != null ||
                                                                                        tp.AdditionalTariffzones?.FirstOrDefault(az => tariffZoneFromProductPresentation.Name.Contains(az.ShortDescription)) != null);
                                        
                                        // The presentation's zone name replaces the API
                                        // description. If no point matched any description,
                                        // tariffPoint is now null and no zone is built below.
                                        zoneName = tariffZoneFromProductPresentation.Name;
                                    }

                                    if (tariffPoint?.Tariffzone != null)
                                    {
                                        tariffZone = new TariffZone
                                        {
                                            Ident = tariffPoint.Tariffzone.Ident,
                                            Name = zoneName,
                                            Pv = tariffPoint.Pv,
                                            TariffPointIdent = tariffPoint.TariffPointIdent
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Possible values are built here only when none exist yet; PossibleValues must not be
            // null, because Count is read directly.
            if (productParameter.PossibleValues.Count == 0)
            {
                var possibleParameter = await CreateParameterValuesList(productGroupType, productParameter, tariffId, tariffVersion, null, webApiProducts);
                productParameter.PossibleValues = possibleParameter.ToList();
            }

            // the possible values for the ingoing and the outgoing station should always be identical
            var parameterValue = productParameter.PossibleValues.FirstOrDefault();
            // Only the first possible value is updated. Since start and destination share the same
            // possible values, the station set here is seen by both; a value that is not a station
            // parameter is returned unchanged.
            if (parameterValue is IStationParameter stationParameter)
            {
                if (limitedPriceLevel != null)
                {
                    // A limited price level replaces the allowed zones with the list derived from
                    // it; when the list is null, nothing is replaced.
                    var limitedStations = ProductServiceExtension.CreateLimitedStationsList(limitedPriceLevel);
                    stationParameter.StationsByZoneIdListRef?.Clear();
                    stationParameter.StationsByZoneIdListRef?.AddRange(limitedStations);
                }

                // An empty zone list means no restriction. With allowed zones {"A","B"} and a
                // station in zone "C", or with a null list, Station is cleared instead of being
                // set.
                if (station != null && stationParameter.StationsByZoneIdListRef != null
                    && (stationParameter.StationsByZoneIdListRef.Count == 0 || stationParameter.StationsByZoneIdListRef.Contains(station.Zone)))
                    stationParameter.Station = station;
                else
                    stationParameter.Station = null;

                // The tariff zone is written only when one was resolved, so an earlier TariffZone
                // on the value stays when lookup fails.
                if (tariffZone != null)
                {
                    stationParameter.TariffZone = tariffZone;
                }
            }

            tariffZone = null;
            station = null;

            // Callers get the shared first possible value itself, not a copy, so later changes to
            // it reach the parameter's list.
            return parameterValue;
        }
    }
}
