using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    // ReSharper disable InconsistentNaming
    /// <summary>
    ///     An object describes connection - queried connections
    /// </summary>
    public class Verbindung : Extensible
    {
        /// <summary>
        ///     required; List of journeys
        /// </summary>
        [JsonProperty("fahrtenliste")]
        // ReSharper disable once CollectionNeverUpdated.Global
        public List<Fahrt> FahrtenListe;

        /// <summary>
        ///     required; References the ticket returned in response
        /// </summary>
        [JsonProperty("sollbezug")]
        public long SollBezug;

        /// <summary>
        ///     optional; Indication, whether Destination is set to an intermediate destination (interchange) or an alighting
        ///     position. Used for calculation of length of journeys (Used when distancedata are passed or for the route on the
        ///     map)
        /// </summary>
        [JsonProperty("hatZwischenziel")]
        public bool? HatZwischenziel;

        /// <summary>
        ///     optional; The length of the journeys might also be passed. If passed, it overrules the calculation of the journeys
        ///     length from the route on the map.
        /// </summary>
        [JsonProperty("distanzdaten")]
        public DistanzDaten DistanzDaten;
    }
}
