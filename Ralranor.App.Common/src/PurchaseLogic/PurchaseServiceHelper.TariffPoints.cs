/*
 * Builds a tariff point search request from the start and destination parameters, and maps the
 * search result back to one tariff point per side. CreateTariffPointSearch collects up to four
 * search terms and returns the idents it chose. GetTariffPointsFromWebApiResult takes those
 * idents, the same parameters and the returned points. For each side, a tariff zone with assigned
 * stations is first matched by IFOPT on country, municipality and stop. If that fails, the first
 * point that matches any station or zone ident wins.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;


namespace Ralranor.App.Common.PurchaseLogic {
    public partial class PurchaseServiceHelper: IPurchaseServiceHelper {
        /// <summary>
        /// Returns a tuple in which either side can be null. The destination is looked up only when
        /// a destination parameter is given, and nothing is looked up when the point list is null
        /// or empty.
        /// </summary>
        public static (TariffPoint relationalStart, TariffPoint relationalDest) GetTariffPointsFromWebApiResult(StartParameter relationalStartParameter, DestParameter relationalDestParameter, IEnumerable<TariffPoint> tariffPoints, string startStationId, string startTariffZoneId, string destStationId, string destTariffZoneId) {
            TariffPoint relationalStart = null;
            TariffPoint relationalDest = null;
            // A null list makes the comparison null > 0, which is false, so both results stay
            // null.
            if (tariffPoints?.Count() > 0) {
                var found = false;
                // Takes the first assigned IFOPT, in the zone's own order, that matches at least
                // one point with a station. The point is then found again by the same comparison.
                // Points without a station are skipped rather than dereferenced.
                if (relationalStartParameter.TariffZone?.AssignedStations?.Count > 0) {
                    // tariff zone with assigned stations
                    var assignedStationsIfopt = relationalStartParameter.TariffZone.AssignedStations.FirstOrDefault(ifopt => tariffPoints.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, ifopt)) != null);

                    // When none of the assigned stations appears in the result, found stays false
                    // and the ident match below runs instead.
                    if (!string.IsNullOrWhiteSpace(assignedStationsIfopt)) {
                        relationalStart = tariffPoints.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, assignedStationsIfopt));
                        found = true;
                    }

                }

                if (!found) {
                    // Takes the first point matching any of the start identifiers, so the order of
                    // the result list decides between several hits. The start parameter is
                    // dereferenced without a null check here; its tariff zone is null-checked.
                    relationalStart = tariffPoints.FirstOrDefault(tp => tp.Station?.Ident == startStationId || tp.Tariffzone?.Ident == startTariffZoneId || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null || tp.TariffPointIdent == relationalStartParameter.Station?.TariffPointIdent || tp.TariffPointIdent == relationalStartParameter.TariffZone?.TariffPointIdent);
                }

                if (relationalDestParameter != null) {
                    // Reset, because found may still be true from the start lookup.
                    found = false;
                    // Same IFOPT matching as for the start side, applied to the destination zone's
                    // assigned stations.
                    if (relationalDestParameter.TariffZone?.AssignedStations?.Count > 0) {
                        // tariff zone with assigned stations
                        var assignedStationsIfopt = relationalDestParameter.TariffZone.AssignedStations.FirstOrDefault(ifopt => tariffPoints.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, ifopt)) != null);

                        if (!string.IsNullOrWhiteSpace(assignedStationsIfopt)) {
                            relationalDest = tariffPoints.FirstOrDefault(tp => tp.Station != null && IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, assignedStationsIfopt));
                            found = true;
                        }
                    }
                    if (!found) {
                        relationalDest = tariffPoints.FirstOrDefault(tp => tp.Station?.Ident == destStationId || tp.Tariffzone?.Ident == destTariffZoneId || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == destTariffZoneId) != null || tp.TariffPointIdent == relationalDestParameter.Station?.TariffPointIdent || tp.TariffPointIdent == relationalDestParameter.TariffZone?.TariffPointIdent);
                        // Retry on the destination station ident alone; this lambda reads
                        // tp.Station with a null check.
                        if (relationalDest == null) relationalDest = tariffPoints.FirstOrDefault(tp => tp.Station?.Ident == destStationId);
                    }
                }
            }

            return (relationalStart, relationalDest);
        }

        /// <summary>
        /// Idents that are not set come back as empty strings, not null. With both parameters null,
        /// the search has an empty term list.
        /// </summary>
        public static (TariffPointSearch tpSearch,
            string startClosestStationIdent,
            string startTariffZoneIdent,
            string destClosestStationIdent,
            string destTariffZoneIdent) CreateTariffPointSearch(StartParameter startParam, DestParameter destParam) {
            var searchTerms = new List<string>();

            var startClosestStationIdent = "";
            var startTariffZoneIdent = "";
            var destClosestStationIdent = "";
            var destTariffZoneIdent = "";

            // The start station ident is always searched when it is present, independent of the
            // zone branch below.
            if (!string.IsNullOrWhiteSpace(startParam?.Station?.Ident)) {
                startClosestStationIdent = startParam.Station?.Ident;
                searchTerms.Add(startClosestStationIdent);
            }

            // Only a zone with exactly one non-blank assigned station searches that station
            // instead of the zone. For example, zone Z with stations [S1] adds S1, while zone Z
            // with [S1, S2] adds Z. In both cases the returned zone ident is Z.
            if(startParam?.TariffZone?.AssignedStations?.Count == 1 && !string.IsNullOrWhiteSpace(startParam?.TariffZone?.AssignedStations?.FirstOrDefault())) {
                // tariff zone with assigned stations
                startTariffZoneIdent = startParam.TariffZone?.Ident;
                searchTerms.Add(startParam.TariffZone.AssignedStations.FirstOrDefault());
            } else  if (!string.IsNullOrWhiteSpace(startParam?.TariffZone?.Ident)) {
                startTariffZoneIdent = startParam.TariffZone?.Ident;
                searchTerms.Add(startTariffZoneIdent);
            }
            
            if (!string.IsNullOrWhiteSpace(destParam?.Station?.Ident)) {
                destClosestStationIdent = destParam?.Station?.Ident;
                searchTerms.Add(destClosestStationIdent);
            }
          
            // Same rule as for the start zone, applied to the destination zone.
            if (destParam?.TariffZone?.AssignedStations?.Count == 1 && !string.IsNullOrWhiteSpace(destParam?.TariffZone?.AssignedStations?.FirstOrDefault())) {
                // tariff zone with assigned stations
                destTariffZoneIdent = destParam.TariffZone?.Ident;
                searchTerms.Add(destParam.TariffZone.AssignedStations.FirstOrDefault());
            } else if (!string.IsNullOrWhiteSpace(destParam?.TariffZone?.Ident)) {
                destTariffZoneIdent = destParam.TariffZone?.Ident;
                searchTerms.Add(destTariffZoneIdent);
            }

            // Terms keep the order start station, start zone or its station, destination station,
            // destination zone or its station. Duplicates are not removed.
            return (new TariffPointSearch { SearchTerms = searchTerms }, startClosestStationIdent, startTariffZoneIdent, destClosestStationIdent, destTariffZoneIdent);
        }
    }
}
