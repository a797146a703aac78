/*
 * Converts a start parameter between its live form, StartParameter, and a storable entry with the
 * same values as plain properties. ToParameterValue rebuilds the parameter and FromParameterValue
 * captures one into a new entry; station and tariff zone data cross over through
 * Enquiry.StationDatabaseEntry and Enquiry.TariffZoneDatabaseEntry in both directions. Unlike
 * DestParameterDatabaseEntry, the zone-related values go into the constructor rather than the
 * initializer.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    public class StartParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public Enquiry.StationDatabaseEntry Station { get; set; }
        public Enquiry.TariffZoneDatabaseEntry TariffZone { get; set; }
        public List<string> StationsByZoneIdListRef { get; set; }
        public List<string> PossibleStationIfopts { get; set; }
        /// <summary>
        /// A null list stays null in both mappings because of the ?. operator; otherwise each zone
        /// is converted on its own into a new list.
        /// </summary>
        public List<Enquiry.TariffZoneDatabaseEntry> ZoneList { get; set; }
        public bool ZoneInsteadOfStation { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // StationsByZoneIdListRef, the converted ZoneList and ZoneInsteadOfStation are
            // constructor arguments here, so the constructor has them before Station, TariffZone
            // and PossibleStationIfopts are assigned by the initializer.
            return new StartParameter(coreApp, StationsByZoneIdListRef, ZoneList?.Select(zone => zone.ToTariffZone()).ToList(), ZoneInsteadOfStation)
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
                PossibleStationIfopts = PossibleStationIfopts
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(StartParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            // Station and TariffZone are passed to FromStation and FromTariffZone with no null
            // check here; the string lists are assigned as returned, with no copy made here.
            return new StartParameterDatabaseEntry()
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
