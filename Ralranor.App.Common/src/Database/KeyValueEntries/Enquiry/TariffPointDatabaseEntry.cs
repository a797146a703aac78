using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Tariff point database entry.
    /// </summary>
    public class TariffPointDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Gets or sets the tariff point ident.
        /// </summary>
        /// <value>The tariff point ident.</value>
        public string TariffPointIdent { get; set; }

        /// <summary>
        /// Gets or sets the station.
        /// </summary>
        /// <value>The station.</value>
        public TariffPointElementDatabaseEntry Station { get; set; }

        /// <summary>
        /// Gets or sets the tariffzone.
        /// </summary>
        /// <value>The tariffzone.</value>
        public TariffPointElementDatabaseEntry Tariffzone { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public TariffPointElementDatabaseEntry City { get; set; }

        /// <summary>
        /// Gets or sets the district.
        /// </summary>
        /// <value>The district.</value>
        public TariffPointElementDatabaseEntry District { get; set; }

        /// <summary>
        /// Gets or sets the nation.
        /// </summary>
        /// <value>The nation.</value>
        public TariffPointElementDatabaseEntry Nation { get; set; }

        /// <summary>
        /// Gets or sets the pv.
        /// </summary>
        /// <value>The pv.</value>
        public string Pv { get; set; }

        /// <summary>
        /// Gets or sets the additional tariffzones.
        /// </summary>
        /// <value>The additional tariffzones.</value>
        public List<TariffPointElementDatabaseEntry> AdditionalTariffzones { get; set; }

        /// <summary>
        /// Converts to tariffpoint.
        /// </summary>
        /// <returns>The tariffpoint.</returns>
        public TariffPoint ToTariffPoint() => new TariffPoint
        {
            AdditionalTariffzones = AdditionalTariffzones?.Select(tz => tz.ToTariffPointElement())?.ToList(),
            City = City?.ToTariffPointElement(),
            District = District?.ToTariffPointElement(),
            Nation = Nation?.ToTariffPointElement(),
            Pv = Pv,
            Station = Station?.ToTariffPointElement(),
            TariffPointIdent = TariffPointIdent,
            Tariffzone = Tariffzone?.ToTariffPointElement()
        };

        /// <summary>
        /// Froms the tariffpoint.
        /// </summary>
        /// <returns>The tariffpoint.</returns>
        /// <param name="tariffPoint">Tariff point.</param>
        public static TariffPointDatabaseEntry FromTariffPoint(TariffPoint tariffPoint)
        {
            // A null tariff point gives a null entry. Each element and the zone list are
            // null-propagated on their own, so a missing part stays null instead of becoming
            // empty.
            if (tariffPoint == null) { return null; }

            // If AdditionalTariffzones is null it stays null, and an empty list stays empty. Each
            // element converter is handed the source value as it is, including null.
            return new TariffPointDatabaseEntry
            {
                AdditionalTariffzones = tariffPoint.AdditionalTariffzones?.Select(tz => TariffPointElementDatabaseEntry.FromTariffPointElement(tz))?.ToList(),
                City = TariffPointElementDatabaseEntry.FromTariffPointElement(tariffPoint.City),
                District = TariffPointElementDatabaseEntry.FromTariffPointElement(tariffPoint.District),
                Nation = TariffPointElementDatabaseEntry.FromTariffPointElement(tariffPoint.Nation),
                Pv = tariffPoint.Pv,
                Station = TariffPointElementDatabaseEntry.FromTariffPointElement(tariffPoint.Station),
                TariffPointIdent = tariffPoint.TariffPointIdent,
                Tariffzone = TariffPointElementDatabaseEntry.FromTariffPointElement(tariffPoint.Tariffzone)
            };
        }
    }
}
