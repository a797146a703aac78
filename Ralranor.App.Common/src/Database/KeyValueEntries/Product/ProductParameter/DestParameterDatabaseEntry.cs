/*
 * Converts a destination parameter between its live form, DestParameter, and a storable entry that
 * holds the same values as plain properties. ToParameterValue rebuilds the live object from the
 * entry, and the static FromParameterValue captures a live object into a new entry. The two
 * mappings mirror each other, so a property added to only one of them is lost on a save and
 * reload. Station and tariff zone data cross over through their own entry types,
 * Enquiry.StationDatabaseEntry and Enquiry.TariffZoneDatabaseEntry, in both directions.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    public class DestParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public Enquiry.StationDatabaseEntry Station { get; set; }
        public Enquiry.TariffZoneDatabaseEntry TariffZone { get; set; }
        public List<string> StationsByZoneIdListRef { get; set; }
        public List<string> PossibleStationIfopts { get; set; }
        /// <summary>
        /// Stored zones use the entry type, so each element is converted one by one in both
        /// mappings; a null list stays null rather than becoming empty.
        /// </summary>
        public List<Enquiry.TariffZoneDatabaseEntry> ZoneList { get; set; }
        public bool ZoneInsteadOfStation { get; set; }

        /// <summary>
        /// The constructor receives null lists and false, and the object initializer runs after it,
        /// so the stored ZoneList, StationsByZoneIdListRef and ZoneInsteadOfStation replace
        /// whatever the constructor set; StartParameterDatabaseEntry hands these values to its
        /// constructor instead.
        /// </summary>
        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new DestParameter(coreApp, null, null, false)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                Station = Station?.ToStation(),
                TariffZone = TariffZone?.ToTariffZone(),
                StationsByZoneIdListRef = StationsByZoneIdListRef,
                PossibleStationIfopts = PossibleStationIfopts,
                ZoneList = ZoneList?.Select(zone => zone.ToTariffZone()).ToList(),
                ZoneInsteadOfStation = ZoneInsteadOfStation
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(DestParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            // Station and TariffZone go to FromStation and FromTariffZone with no null check here,
            // so null handling is left to those methods; the two string lists are assigned as
            // returned, with no copy made here.
            return new DestParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                Station = Enquiry.StationDatabaseEntry.FromStation(parameterValue.Station),
                TariffZone = Enquiry.TariffZoneDatabaseEntry.FromTariffZone(parameterValue.TariffZone),
                StationsByZoneIdListRef = parameterValue.StationsByZoneIdListRef,
                PossibleStationIfopts = parameterValue.PossibleStationIfopts,
                ZoneList = parameterValue.ZoneList?.Select(zone => Enquiry.TariffZoneDatabaseEntry.FromTariffZone(zone)).ToList(),
                ZoneInsteadOfStation = parameterValue.ZoneInsteadOfStation
            };
        }
    }
}
