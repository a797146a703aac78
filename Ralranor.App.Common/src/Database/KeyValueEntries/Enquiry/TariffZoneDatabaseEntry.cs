using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Stations;
using System.Collections.Generic;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Stored form of a tariff zone; every field may be null.
    /// </summary>
    public class TariffZoneDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Defines the tariff station IBNR
        /// </summary>
        public string? TariffPointIdent { get; set; }

        /// <summary>
        /// Defines the point IBNR 
        /// </summary>
        public string? Ident { get; set; }

        /// <summary>
        /// Defines the tariffpoint name 
        /// </summary>
        public string? Name { get; set; }
        
        /// <summary>
        /// Defines the availability of the tariff point for PUSH
        /// </summary>
        public string? Pv { get; set; }

        /// <summary>
        /// Defines assigned stations
        /// </summary>
        public List<string>? AssignedStations { get; set; }

        /// <summary>
        /// AssignedStations is handed over by reference, not copied, so the zone and this entry
        /// share one list.
        /// </summary>
        public TariffZone ToTariffZone()
        {
            return new TariffZone
            {
                TariffPointIdent = TariffPointIdent,
                Ident = Ident,
                Name = Name,
                Pv = Pv,
                AssignedStations = AssignedStations
            };
        }

        /// <summary>
        /// A null zone gives a null entry rather than an empty one.
        /// </summary>
        public static TariffZoneDatabaseEntry FromTariffZone(TariffZone tariffZone)
        {
            if (tariffZone == null)
            {
                return null;
            }

            // The station list is shared with the source zone; changing it later also changes the
            // stored entry until it is written.
            return new TariffZoneDatabaseEntry
            {
                TariffPointIdent = tariffZone.TariffPointIdent,
                Ident = tariffZone.Ident,
                Name = tariffZone.Name,
                Pv = tariffZone.Pv,
                AssignedStations = tariffZone.AssignedStations
            };
        }
    }
}
