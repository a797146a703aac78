/*
 * Adapts the shared product presentation logic to the Norravia tariff, where price level ids
 * decide which of three station zone lists (A, B, C) are offered and which price level a chosen
 * station leads to. Zone lists come from semicolon-separated resource strings via GetStationList.
 * CreateLimitedStationsList also caches them in the key-value database and rebuilds that copy when
 * the station cache is newer. CheckStationPriceLevelAffiliation and EvaluateStation read the lists
 * straight from resources, and act only when the start parameter's station zone is in the
 * StationsByZoneIdListRef built earlier. Price level priorities come from the first tariff of the
 * product presentation parsed in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Norravia.Utilities
{
    public class NorraviaProductServiceExtension : ProductServiceExtension
    {
        /// <summary>
        /// Parsed once in the constructor; GetPriceLevelPriorities reads its first tariff.
        /// </summary>
        private readonly ProductPresentation _productPresentation;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IStationCache _stationCache;
        private readonly IKeyValueDatabase _keyValueDb;
        private readonly ITimeService _timeService;

        /// <summary>
        /// A new list is created on every read, so a caller that edits the result does not change
        /// what the next caller gets.
        /// </summary>
        public override List<ParamOnScreenTypeType> DisplayableProductParameterTypes => new List<ParamOnScreenTypeType>
        {
            ParamOnScreenTypeType.FreeValue,
            ParamOnScreenTypeType.SelectValue,
            ParamOnScreenTypeType.MonthAndYear,
            ParamOnScreenTypeType.YearAndMonth,
            ParamOnScreenTypeType.PriceLevel,
            ParamOnScreenTypeType.TariffClass,
            ParamOnScreenTypeType.BirthdateDayAndMonth,
            ParamOnScreenTypeType.BirthdateArray,
            ParamOnScreenTypeType.Month,
            ParamOnScreenTypeType.Year,
            ParamOnScreenTypeType.BirthdateMonthAndYear,
            ParamOnScreenTypeType.WeekdayAndYearWeek
        };

        public NorraviaProductServiceExtension(IResourcesCacheService resourcesCacheService, IStationCache stationCache, IKeyValueDatabase keyValueDb, ITimeService timeService)
        {
            _resourcesCacheService = resourcesCacheService;
            _stationCache = stationCache;
            _keyValueDb = keyValueDb;
            _timeService = timeService;
            // The presentation bytes are read and parsed here, once per instance, so later changes
            // to the cached bytes are not seen by this instance.
            var resourcesAsBytes = resourcesCacheService.GetProductPresentation();
            _productPresentation = new ProductPresentationProvider().Initialize(resourcesAsBytes);
        }

        public override List<string> CreateLimitedStationsList(string limitedPriceLevel)
        {
            var stationsByZoneIdList = new List<string>();
            List<string> stationsAList, stationsBList, stationsCList;
            // Caching needs all three services. If any one is missing, the lists are built
            // straight from resources on every call and nothing is stored.
            if (_keyValueDb != null && _stationCache != null && _timeService != null)
            {
                var norraviaStationsList = _keyValueDb.GetValue<NorraviaStationsList>(NorraviaStationsList.DatabaseIdentifier);
                // The stored copy is rebuilt when none exists or when it was saved before the
                // station cache's last update; the new copy is stamped with the current server
                // time, so it counts as fresh until the station cache changes again.
                if (norraviaStationsList == null || norraviaStationsList.UpdateDate < _stationCache.StationCacheInfo.UpdateDate)
                {
                    stationsAList = GetStationList(StationIdentifier.A);
                    stationsBList = GetStationList(StationIdentifier.B);
                    stationsCList = GetStationList(StationIdentifier.C);
                    norraviaStationsList = new NorraviaStationsList
                    {
                        UpdateDate = _timeService.CurrentServerTime,
                        StationsAList = stationsAList,
                        StationsBList = stationsBList,
                        StationsCList = stationsCList
                    };
                    _keyValueDb.SetValue(NorraviaStationsList.DatabaseIdentifier, norraviaStationsList);
                }
                else
                {
                    stationsAList = norraviaStationsList.StationsAList;
                    stationsBList = norraviaStationsList.StationsBList;
                    stationsCList = norraviaStationsList.StationsCList;
                }
            }
            else
            {
                stationsAList = GetStationList(StationIdentifier.A);
                stationsBList = GetStationList(StationIdentifier.B);
                stationsCList = GetStationList(StationIdentifier.C);
            }
            // Unrecognised price level ids match no case and give an empty list. "54" and "57" add
            // the same three lists in A, B, C order, and entries that appear in more than one list
            // are kept twice.
            switch (limitedPriceLevel)
            {
                case "54":
                                    stationsByZoneIdList.AddRange(stationsAList);
                    stationsByZoneIdList.AddRange(stationsBList);
                    stationsByZoneIdList.AddRange(stationsCList);
                    break;
                case "55": //A+B
                                    stationsByZoneIdList.AddRange(stationsAList);
                    stationsByZoneIdList.AddRange(stationsBList);
                    break;
                case "56": //B+C
                                    stationsByZoneIdList.AddRange(stationsBList);
                    stationsByZoneIdList.AddRange(stationsCList);
                    break;
                case "57": //ABC
                                    stationsByZoneIdList.AddRange(stationsAList);
                    stationsByZoneIdList.AddRange(stationsBList);
                    stationsByZoneIdList.AddRange(stationsCList);
                    break;
            }

            return stationsByZoneIdList;
        }

        public override bool CheckStationPriceLevelAffiliation(StartParameter startParameter, string tempPriceLevelId)
        {
            // Stays false unless the station's zone is in the reference list; ids other than "55",
            // "56" and "57" also give false.
            var stationPriceLevelIsEquals = false;
            if (startParameter?.StationsByZoneIdListRef != null && startParameter.Station != null && startParameter.StationsByZoneIdListRef.Contains(startParameter.Station.Zone))
            {
                var stationsAList = GetStationList(StationIdentifier.A);
                var stationsBList = GetStationList(StationIdentifier.B);
                var stationsCList = GetStationList(StationIdentifier.C);
                var stationZone = startParameter.Station.Zone;
                // "57" succeeds as soon as the reference check has passed, while "55" and "56"
                // also need the zone in the matching pair of lists.
                if (tempPriceLevelId == "55") // check A+B
                {
                    if (stationsAList.Contains(stationZone) || stationsBList.Contains(stationZone))
                        stationPriceLevelIsEquals = true;
                }
                else if (tempPriceLevelId == "56") // check B+C
                {
                    if (stationsBList.Contains(stationZone) || stationsCList.Contains(stationZone))
                        stationPriceLevelIsEquals = true;
                }
                else if (tempPriceLevelId == "57") // check ABC
                    stationPriceLevelIsEquals = true;
            }

            return stationPriceLevelIsEquals;
        }

        public override Task<string> EvaluateStation(ProductGroupType productGroupType, StartParameter startParameter, ProductItem productItem, string tempPriceLevelId, ICommonProductService productService)
        {
            // Any id other than "55" or "56", or a station outside the reference list, is returned
            // unchanged and leaves the product item untouched.
            var newPriceLevelId = tempPriceLevelId;
            if (startParameter?.StationsByZoneIdListRef != null && startParameter.Station != null && startParameter.StationsByZoneIdListRef.Contains(startParameter.Station.Zone))
            {
                var stationsAList = GetStationList(StationIdentifier.A);
                var stationsBList = GetStationList(StationIdentifier.B);
                var priceLevels = GetPriceLevelPriorities();
                // Ids "54" and "64" are dropped so they can never be chosen. The remaining order
                // decides the result, and at least two entries must remain for the [1] lookups
                // below.
                priceLevels.RemoveAll(pl => pl.Id == "54" || pl.Id == "64");

                //if between AB or BC switch between upgrade/downgrade to first in list
                if (stationsAList.Contains(startParameter.Station.Zone) || stationsBList.Contains(startParameter.Station.Zone))
                {
                    // Zone in A or B: the first remaining id is taken unless it is "56", in which
                    // case the second is taken. For example, priorities 56, 55, 57 give 55, and
                    // 55, 56, 57 also give 55.
                    if (tempPriceLevelId == "55")
                        newPriceLevelId = priceLevels[0].Id == "56" ? priceLevels[1].Id : priceLevels[0].Id;
                    else if (tempPriceLevelId == "56")
                        newPriceLevelId = priceLevels[0].Id == "56" ? priceLevels[1].Id : priceLevels[0].Id;
                }
                else
                {
                    // Any other zone: the same rule skips "55" instead, so priorities 55, 56, 57
                    // give 56.
                    if (tempPriceLevelId == "55")
                        newPriceLevelId = priceLevels[0].Id == "55" ? priceLevels[1].Id : priceLevels[0].Id;
                    else if (tempPriceLevelId == "56")
                        newPriceLevelId = priceLevels[0].Id == "55" ? priceLevels[1].Id : priceLevels[0].Id;
                }

                // The item's price level parameter is changed in place, with selected value and
                // icon set together. This happens only when the group shows a price level and the
                // new id is one of the parameter's possible values.
                if (productGroupType.ParametersOnScreen.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.PriceLevel) != null)
                {
                    var priceLevelParameter = productItem.Parameters.FirstOrDefault(pitem => pitem.Type == ParamOnScreenTypeType.PriceLevel);
                    if (priceLevelParameter != null)
                    {
                        var selectedValue = priceLevelParameter.PossibleValues.OfType<PriceLevelParameter>().FirstOrDefault(p => p.Id == newPriceLevelId);
                        if (selectedValue != null)
                        {
                            priceLevelParameter.SelectedValue = selectedValue;
                            priceLevelParameter.Icon = selectedValue.PriceLevelIcon;
                        }
                    }
                }
            }

            // The result is computed synchronously and wrapped in a completed task.
            return Task.FromResult(newPriceLevelId);
        }

        /// <summary>
        /// Gibt die Stationen einer Zone zurück.
        /// </summary>
        /// <param name="station">Zone</param>
        /// <returns>Alle Stationen der Zone.</returns>
        public List<string> GetStationList(StationIdentifier station)
        {
            // All three resource strings are read on every call, though only the one for the
            // requested zone is split.
            var stationsList = new List<string>();
            var stationA = _resourcesCacheService.GetResString(NorraviaText.LIST_STATION_A);
            var stationB = _resourcesCacheService.GetResString(NorraviaText.LIST_STATION_B);
            var stationC = _resourcesCacheService.GetResString(NorraviaText.LIST_STATION_C);

            switch (station)
            {
                case StationIdentifier.A:
                    // Split(';') keeps empty entries, so an empty resource string yields a single
                    // empty string and a trailing ';' adds an empty entry.
                    stationsList.AddRange(stationA.Split(';').ToList());
                    break;
                case StationIdentifier.B:
                    stationsList.AddRange(stationB.Split(';').ToList());
                    break;
                case StationIdentifier.C:
                    stationsList.AddRange(stationC.Split(';').ToList());
                    break;
                default:
                    // Only A, B and C are handled; any other enum value throws.
                    throw new ArgumentOutOfRangeException("Station fehlt");
            }

            return stationsList;
        }

        /// <summary>
        /// Gibt die Preisstufen sortiert nach Priortiät zurück.
        /// </summary>
        /// <returns>Sortierte Liste der Preisstufen.</returns>
        private List<PriceLevelValueType> GetPriceLevelPriorities()
        {
            // A fresh list is returned, so the caller's RemoveAll does not alter the presentation
            // data. It is empty when there is no tariff or the first tariff has no price levels,
            // and it keeps the stored order because nothing is sorted here.
            var priceLevels = new List<PriceLevelValueType>();
            var productPreset = _productPresentation.Tariffs.FirstOrDefault()?.Parameters.PriceLevels;
            if (productPreset != null)
            {
                foreach (var priceLevel in productPreset)
                {
                    priceLevels.Add(priceLevel);
                }
            }

            return priceLevels;
        }
    }
}
