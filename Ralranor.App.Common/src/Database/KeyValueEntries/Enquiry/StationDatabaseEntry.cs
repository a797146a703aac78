using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Station database entry.
    /// </summary>
    public class StationDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public double Latitude { get; set; }

        /// <summary>
        /// Gets or sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public double Longitude { get; set; }

        /// <summary>
        /// Gets or sets the mode of transport.
        /// </summary>
        /// <value>The mode of transport.</value>
        public DatabaseEntryModeOfTransport ModeOfTransport { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the serialized tariff point.
        /// </summary>
        /// <value>The serialized tariff point.</value>
        public string SerializedTariffPoint { get; set; }

        /// <summary>
        /// Gets or sets the zone.
        /// </summary>
        /// <value>The zone.</value>
        public string Zone { get; set; }

        /// <summary>
        /// Gets or sets the zone description.
        /// </summary>
        /// <value>The zone description.</value>
        public string ZoneDescription { get; set; }

        /// <summary>
        /// Gets or sets the zone short description.
        /// </summary>
        /// <value>The zone short description.</value>
        public string ZoneShortDescription { get; set; }

        /// <summary>
        /// Gets or sets the update date.
        /// </summary>
        /// <value>The update date.</value>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// Gets or sets the ident.
        /// </summary>
        /// <value>The ident.</value>
        public string Ident { get; set; }

        /// <summary>
        /// Gets or sets the tariff point ident.
        /// </summary>
        /// <value>The tariff point ident.</value>
        public string TariffPointIdent { get; set; }

        /// <summary>
        /// Gets or sets the ifopt.
        /// </summary>
        /// <value>The ifopt.</value>
        public string Ifopt { get; set; }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        /// <value>The rank.</value>
        public int? Rank { get; set; }

        /// <summary>
        /// Converts to station.
        /// </summary>
        /// <returns>The station.</returns>
        public Station ToStation()
        {
            // Every stored field is copied except Id, which is set below through SetId.
            var station = new Station
            {
                Latitude = Latitude,
                Longitude = Longitude,
                ModeOfTransport = ModeOfTransport.ToModeOfTransport(),
                Name = Name,
                SerializedTariffPoint = SerializedTariffPoint,
                Zone = Zone,
                ZoneDescription = ZoneDescription,
                ZoneShortDescription = ZoneShortDescription,
                UpdateDate = UpdateDate,
                Ident = Ident,
                TariffPointIdent = TariffPointIdent,
                Ifopt = Ifopt,
                Rank = Rank
            };
            // Id is applied through SetId after construction rather than in the initializer.
            station.SetId(Id);
            return station;
        }

        /// <summary>
        /// Froms the station.
        /// </summary>
        /// <returns>The station.</returns>
        /// <param name="station">Station.</param>
        public static StationDatabaseEntry FromStation(Station station)
        {
            // A null station gives a null entry.
            if (station == null) { return null; }

            // The mode of transport is converted flag by flag. SerializedTariffPoint is kept as
            // the opaque string it already is, without parsing.
            return new StationDatabaseEntry
            {
                Id = station.Id(),
                Latitude = station.Latitude,
                Longitude = station.Longitude,
                ModeOfTransport = DatabaseEntryEnumConverters.FromModeOfTransport(station.ModeOfTransport),
                Name = station.Name,
                SerializedTariffPoint = station.SerializedTariffPoint,
                Zone = station.Zone,
                ZoneDescription = station.ZoneDescription,
                ZoneShortDescription = station.ZoneShortDescription,
                UpdateDate = station.UpdateDate,
                Ident = station.Ident,
                TariffPointIdent = station.TariffPointIdent,
                Ifopt = station.Ifopt,
                Rank = station.Rank
            };
        }
    }
}
