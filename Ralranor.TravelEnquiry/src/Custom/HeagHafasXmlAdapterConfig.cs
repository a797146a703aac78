/*
 * Customizes a HAFAS XML adapter. The constructor sets the adapter kind, marks five coordinate and
 * city-name lookups as unsupported, and installs a connection transformation bound to the settings
 * namespace. That transformation changes the paged connections in place over two passes. The first
 * pass fills tariff-zone identifiers from each entry's tariff units and rewrites one product case.
 * The second pass appends a synthesized "199" tariff entry where every entry is owned by "RMV" and
 * none has that sort number.
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.TravelEnquiry.Custom
{
    public class HeagHafasXmlAdapterConfig : IAdapterConfiguration
    {
        /// <summary>
        /// Excluded from Newtonsoft.Json serialization, since it holds delegates rather than data.
        /// </summary>
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// The lambda captures settings.Namespace, so every call reads tariff-unit ids under that
        /// same key.
        /// </summary>
        public HeagHafasXmlAdapterConfig(TravelEnquiryClientSettings settings)
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.HafasXml_Heag,
                UnsupportedFeatures = new List<SupportedFeaturesEnum> { SupportedFeaturesEnum.CanFindAddressByCoord, SupportedFeaturesEnum.CanFindAnyByCoord, SupportedFeaturesEnum.CanFindCityByCoord, SupportedFeaturesEnum.CanFindPoiByCoord, SupportedFeaturesEnum.CanFindCityByName },
                ConnectionDataTransformation = pagingCollection => RmvTarifDatenTransformation(pagingCollection, settings.Namespace)
            };
        }

        private PagingCollection<Connection> RmvTarifDatenTransformation(PagingCollection<Connection> coll, string nSpace)
        {
            foreach (var connection in coll?.Collection)
            {
                foreach (var tarifficationData in connection.TarifficationData)
                {
                    tarifficationData.Stations = null;

                    // Existing identifiers are kept, because keys are only added when absent. If
                    // TariffUnits is null, the null-conditional chain yields null and the key is
                    // stored with a null value.
                    if (!tarifficationData.MatchResult.ContainsKey("StartTariffZoneIdent")) { tarifficationData.MatchResult.Add("StartTariffZoneIdent", tarifficationData.TariffUnits?.First().GetId(nSpace)); }
                    if (!tarifficationData.MatchResult.ContainsKey("DestinationTariffZoneIdent")) { tarifficationData.MatchResult.Add("DestinationTariffZoneIdent", tarifficationData.TariffUnits?.Last().GetId(nSpace)); }

                    // Special case: product number "10181" whose first and last tariff units both
                    // have id "9990" under the namespace key.
                    if (tarifficationData.MatchResult.TryGetValue("KaProductNumber", out var prNumber) && prNumber == "10181" && tarifficationData.TariffUnits.First().GetId(nSpace) == "9990" && tarifficationData.TariffUnits.Last().GetId(nSpace) == "9990")
                    {
                        // Remove does nothing when the key is absent, so the following Add cannot
                        // hit a duplicate key and always leaves exactly one "ViaText".
                        tarifficationData.MatchResult.Remove("ViaText");
                        tarifficationData.MatchResult.Add("ViaText", "ohne Umweg");

                        // Keeps elements 0 and 2 and inserts a new tariff-context unit with id "0"
                        // under the namespace key between them. The source therefore needs at
                        // least three units, and any units after the third are dropped.
                        var newTariffUnits = new List<TypedLocation>
                        {
                            tarifficationData.TariffUnits.ElementAt(0),
                            new TypedLocation(TypedLocationTypeEnum.TariffContext){ Name = "ohne Umweg", Id = new Dictionary<string,string> { {nSpace, "0" } } },
                            tarifficationData.TariffUnits.ElementAt(2)
                        };

                        tarifficationData.TariffUnits = newTariffUnits;
                    }

                    // Placed after the rewrite, so in the special case the via identifier is taken
                    // from the new middle unit, unless one was already present.
                    if (!tarifficationData.MatchResult.ContainsKey("ViaTariffZoneIdent")) { tarifficationData.MatchResult.Add("ViaTariffZoneIdent", tarifficationData.TariffUnits?.ElementAt(1).GetId(nSpace)); }
                }
            }

            foreach (var connection in coll?.Collection)
            {
                // All returns true for an empty list. That case is stopped by the null check on
                // FirstOrDefault below, so nothing is added.
                if (connection.TarifficationData.All(td => td.TariffOwnerName == "RMV"))
                {
                    // Skipping connections that already hold a "199" entry keeps repeated runs
                    // from adding a second one.
                    if (!connection.TarifficationData.Where(td => td.MatchResult.ContainsKey("SortNumber") && td.MatchResult["SortNumber"] == "199").Any())
                    {
                        var td = connection.TarifficationData.FirstOrDefault();
                        if (td != null && td.MatchResult.ContainsKey("TZNameStart") && td.MatchResult.ContainsKey("TZNameDest"))
                        {
                            // Copies mode, operators, owner and version from the first entry, plus
                            // its start and destination zone names. All other match values are
                            // fixed, and the three unit ids are keyed by "RMV" rather than by the
                            // settings namespace.
                            var ownTDWithSortNumber199 = new TariffInfo
                            {
                                InvolvedMoT = td.InvolvedMoT,
                                Operators = td.Operators,
                                TariffUnits = new List<TypedLocation> {
                                            new TypedLocation { Id = new Dictionary<string, string> { { "RMV", "9900" } }, Type = TypedLocationTypeEnum.TariffContext },
                                            new TypedLocation { Id = new Dictionary<string, string> { { "RMV", "0" } }, Type = TypedLocationTypeEnum.TariffContext },
                                            new TypedLocation { Id = new Dictionary<string, string> { { "RMV", "9900" } }, Type = TypedLocationTypeEnum.TariffContext }
                                        },
                                MatchResult = new Dictionary<string, string> { { "PriceLevel", "100" }, { "PrintPriceLevel", "99" }, { "SortNumber", "199" }, { "KaProductNumber", "11211" }, { "ViaText", "ohne Umweg" }, { "TZNameStart", td.MatchResult["TZNameStart"] }, { "TZNameDest", td.MatchResult["TZNameDest"] }, { "Start.Station.Name", null }, { "StartTariffZoneIdent", "9900" }, { "DestinationTariffZoneIdent", "9900" }, { "ViaTariffZoneIdent", "0" } },
                                TariffOwnerId = td.TariffOwnerId,
                                TariffOwnerName = td.TariffOwnerName,
                                TarifVersion = td.TarifVersion
                            };

                            // The list is changed only after the Where/Any and FirstOrDefault
                            // enumerations above have finished.
                            connection.TarifficationData.Add(ownTDWithSortNumber199);
                        }
                    }
                }
            }

            // Returns the same collection instance, modified in place.
            return coll;
        }
    }
}
