using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Custom
{
    //aktuell gibt es keine einstellungsmöglichketein
    public class VmsEfaAdapterConfig : IAdapterConfiguration
    {
        //zugriff auf den inhalt ist aus der außenwelt verboten! gibt gleich die gründe
        [JsonIgnore]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// Builds the customization once per instance. CustomData has a private setter, so it
        /// cannot be replaced from outside after construction.
        /// </summary>
        public VmsEfaAdapterConfig()
        {
            CustomData = new CustomizationData
            {
                AdapterConfiguration = AdapterConfigurationEnum.Efa_Vms,

                UnsupportedFeatures = new List<SupportedFeaturesEnum>
                {
                    SupportedFeaturesEnum.CanFindCityByCoord,
                    SupportedFeaturesEnum.CanFindCityByName,
                    SupportedFeaturesEnum.CanFindAnyByCoord,
                    SupportedFeaturesEnum.CanFindAddressByCoord,
                    SupportedFeaturesEnum.SupportsAddressIdForConnection,
                    SupportedFeaturesEnum.SupportsPoiIdForConnection,
                    SupportedFeaturesEnum.NextResultsByReference,
                    SupportedFeaturesEnum.PreviousResultsByReference
                    // hier können features aufgelistet werden die der adapter nicht unterstützt
                },
                ConnectionDataTransformation = (pagingCollection) =>
                {
                    // Every page of connections returned by the VMS backend passes through the
                    // tariff rewrite and then through rail-replacement-bus detection.
                    return VmsTarifDatenTransformation(pagingCollection);
                }

            };
        }

        /// <summary>
        /// Diese Methode sorgt dafür das VMS Option 2 ein richtiges kSV bekommt.
        /// </summary>
        private PagingCollection<Connection> VmsTarifDatenTransformation(PagingCollection<Connection> coll)
        {
            // An empty or missing collection is passed back unchanged, so callers always get their
            // input back rather than an exception.
            if (coll?.Collection == null)
                return coll;

            foreach (var connection in coll.Collection)
            {
                // Only entries owned by "vms" are touched. Tariff data from other owners stays as
                // delivered.
                foreach (var ti in connection.TarifficationData.Where(t => t.TariffOwnerId == "vms"))
                {
                    // Entries without a PriceLevel key skip the level mapping, but their tariff
                    // unit ids are still converted below.
                    if (ti.MatchResult.TryGetValue("PriceLevel", out var priceLevel))
                    {
                        // Wenn der Preis als VR zurück kommt, muss dies in 5 geändert werden.
                        if (priceLevel.Equals("VR", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The comparison is case-insensitive, so "vr" and "Vr" are also
                            // rewritten to level 5.
                            ti.MatchResult["PriceLevel"] = "5";
                        }
                        else if (priceLevel.Equals("kSv", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // For kSv the via text is fixed to "direkt". The level is rewritten in
                            // one casing, so "KSV" comes out as "kSv".
                            ti.MatchResult["ViaText"] = "direkt";
                            ti.MatchResult["PriceLevel"] = "kSv";
                        }
                    }

                    // The ids are rewritten in place in each unit's dictionary, so the same
                    // TypedLocation objects carry the new id afterwards.
                    ti.TariffUnits.ForEach(tu =>
                    {
                        // Ersetzung von internen VMS IDs in die MRB VMS IDs
                        changeToMrbId(tu.Id);
                    });

                    // Überflüssige Tariftaktkilometer zum Preis 5 werden entfernt
                    if (priceLevel == "VR")
                    {
                        // Keeps only the first and last tariff unit. With a single unit it appears
                        // twice; with an empty list First() throws. The check uses the value read
                        // before the rewrite to "5", and it is case-sensitive.
                        ti.TariffUnits = new List<TypedLocation> { ti.TariffUnits.First(), ti.TariffUnits.Last() };
                    }
                }
            }

            // Marks sections whose line matches "SEV" as rail-replacement bus after the tariff
            // rewrite; the first filter argument is passed as null.
            return PagingCollectionHelper.IdentifySev(coll, null, new List<string> { "SEV" });
        }

        /// <summary>
        /// Wandelt die VMS Linien ids in interen Ids um.
        /// </summary>
        private string getMrbId(string vmsId)
        {
            // Non-numeric ids and numbers of 100 or more come back unchanged.
            string original = vmsId;
            if (int.TryParse(vmsId, out int lineId))
            {
                // Below 50 the id is offset by 1000, so 12 becomes 1012. Negative numbers also
                // land here, so -3 becomes 997.
                if (lineId < 50)
                {
                    return $"{1000 + lineId}";
                }
                else if (lineId < 80)
                {
                    // From 50 to 79 the offset is 1100, so 60 becomes 1160.
                    return $"{1100 + lineId}";
                }
                else if (lineId < 100)
                {
                    // From 80 to 99 the offset is 1200, so 85 becomes 1285.
                    return $"{1200 + lineId}";
                }
            }

            return original;
        }

        /// <summary>
        /// Ersetzt alle vms Ids durch die internen.
        /// </summary>
        private void changeToMrbId(Dictionary<string, string> tariffUnitIds)
        {
            // Only the "vms" key is rewritten. Keys for other namespaces stay as they are.
            if (tariffUnitIds.TryGetValue("vms", out var id))
            {
                tariffUnitIds.Remove("vms");
                // Removing and then adding replaces the value under the same key; the entry may
                // end up in a different enumeration position.
                tariffUnitIds.Add("vms", getMrbId(id));
            }
        }
    }
}
