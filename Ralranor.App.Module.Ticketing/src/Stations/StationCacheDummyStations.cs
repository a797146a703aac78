/*
 * Builds a fixed, in-memory list of 18 Station records from literal values and stamps each one
 * with the update date the caller supplies. Nothing is read from a database, file or web service,
 * so the contents are identical on every call apart from UpdateDate. Each call creates new Station
 * objects and a new list, so a caller may change or cache the result without affecting later
 * calls.
 */
namespace Ralranor.App.Module.Ticketing.Stations
{
    using System;
    using System.Collections.Generic;

    using Contracts.Tariff;

    /// <summary>
    /// The class has no fields or instance members, so creating an instance gives no access to
    /// anything that the static method does not already provide.
    /// </summary>
    public class StationCacheDummyStations
    {
        /// <summary>
        /// The updateDate argument is copied unchanged into the UpdateDate property of every entry,
        /// so all 18 stations share one timestamp. For example, passing DateTime.Now makes every
        /// entry report that same moment, which lets callers compare the list against a cache's
        /// update time in a single check.
        /// </summary>
        public static List<Station> CreateFakeStations(DateTime updateDate)
        {
            // The entries stay in the order written here and are not sorted by Ident: 9100712
            // comes first and 9100711 fourth. Each Ident is unique within the list. Ident and
            // TariffPointIdent hold the same string in every entry, and SerializedTariffPoint is
            // always set to an empty string. All entries use ModeOfTransport.Bus except the third,
            // which uses CityTrain. A Zone code does not map to a single ZoneDescription here.
            // Zone "5460" appears with two different descriptions, and "5555" and "5656" share one
            // description, so grouping by Zone gives different groups than grouping by
            // ZoneDescription.
            var stations = new List<Station>
                               {
                                   new Station
                                           {
                                               // Each entry sets the same eight properties (Ident,
                                               // TariffPointIdent, Name, Latitude, Longitude,
                                               // ModeOfTransport, SerializedTariffPoint, Zone,
                                               // ZoneDescription and UpdateDate are all assigned
                                               // explicitly). Any Station property not assigned in
                                               // the initializer keeps its type default.
                                               TariffPointIdent = "9100712",
                                               Name = "S+U Alexanderplatz / Grunerstraße(Bln) [Alexanderstraße]",
                                               Ident = "9100712",
                                               Latitude =
                                                   51.168255,
                                               Longitude
                                                   = 11.122361,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5555",
                                               ZoneDescription
                                                   =
                                                   "Berlin AB"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9019158",
                                               Name =
                                                   "Berliner Großmarkt",
                                               Ident = "9019158",
                                               Latitude =
                                                   51.163264,
                                               Longitude
                                                   = 11.117535,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5656",
                                               ZoneDescription
                                                   =
                                                   "Berlin AB"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9320007",
                                               Name =
                                                   "S Neuenhagen",
                                               Ident = "9320007",
                                               Latitude =
                                                   51.166352,
                                               Longitude
                                                   = 11.114257,
                                               ModeOfTransport =
                                                   ModeOfTransport.CityTrain,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Neuenhagen b. Berlin"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100711",
                                               Name =
                                                   "Musterfirma Haltepunkt",
                                               Ident = "9100711",
                                               Latitude =
                                                   51.166411,
                                               Longitude
                                                   = 11.119843,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100713",
                                               Name =
                                                   "diska",
                                               Ident = "9100713",
                                               Latitude =
                                                   51.165413,
                                               Longitude
                                                   = 11.11789,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100714",
                                               Name =
                                                   "Busbahnhof",
                                               Ident = "9100714",
                                               Latitude =
                                                   51.1653035,
                                               Longitude
                                                   =
                                                   11.1169337,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100715",
                                               Name =
                                                   "Bahnhof",
                                               Ident = "9100715",
                                               Latitude =
                                                   51.165187,
                                               Longitude
                                                   = 11.127529,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100716",
                                               Name =
                                                   "Bahnhofstraße",
                                               Ident = "9100716",
                                               Latitude =
                                                   51.1640267,
                                               Longitude
                                                   =
                                                   11.1241395,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100717",
                                               Name =
                                                   "Bahnhof/Salzmannstraße",
                                               Ident = "9100717",
                                               Latitude =
                                                   51.1638257,
                                               Longitude
                                                   =
                                                   11.1269843,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100718",
                                               Name =
                                                   "Bahnhof/Lessingstraße",
                                               Ident = "9100718",
                                               Latitude =
                                                   51.164275,
                                               Longitude
                                                   =
                                                   11.1279951,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100719",
                                               Name =
                                                   "Gymnasium",
                                               Ident = "9100719",
                                               Latitude =
                                                   51.1608204,
                                               Longitude
                                                   =
                                                   11.1273572,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100720",
                                               Name =
                                                   "Freiligrathstraße",
                                               Ident = "9100720",
                                               Latitude =
                                                   51.1593065,
                                               Longitude
                                                   =
                                                   11.1302882,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100721",
                                               Name =
                                                   "Böblinger Platz",
                                               Ident = "9100721",
                                               Latitude =
                                                   51.1574974,
                                               Longitude
                                                   =
                                                   11.1331367,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100722",
                                               Name =
                                                   "Offenhainer Straße",
                                               Ident = "9100722",
                                               Latitude =
                                                   51.1567524,
                                               Longitude
                                                   =
                                                   11.1402517,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100723",
                                               Name =
                                                   "Thälmannstraße",
                                               Ident = "9100723",
                                               Latitude =
                                                   51.1589789,
                                               Longitude
                                                   =
                                                   11.1160986,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100724",
                                               Name =
                                                   "Stadtring",
                                               Ident = "9100724",
                                               Latitude =
                                                   51.1578103,
                                               Longitude
                                                   =
                                                   11.1172327,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100725",
                                               Name =
                                                   "Anger",
                                               Ident = "9100725",
                                               Latitude =
                                                   51.1568939,
                                               Longitude
                                                   =
                                                   11.1157479,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5460",
                                               ZoneDescription
                                                   =
                                                   "Sömmerda"
                                           },
                                   new Station
                                           {
                                               TariffPointIdent = "9100726",
                                               Name =
                                                   "roots-Coworking",
                                               Ident = "9100726",
                                               Latitude =
                                                   48.3425571907,
                                               Longitude
                                                   =
                                                   10.9056003392,
                                               ModeOfTransport =
                                                   ModeOfTransport.Bus,
                                               SerializedTariffPoint
                                                   = "",
                                               UpdateDate
                                                   =
                                                   updateDate,
                                               Zone =
                                                   "5555",
                                               ZoneDescription
                                                   =
                                                   "Berlin AB"
                                           }
                               };
            // The returned list is not shared with any other caller, so adding, removing or
            // editing entries affects only that caller's copy.
            return stations;
        }
    }
}
