using System;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

// ReSharper disable InconsistentNaming
namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    /// <summary>
    ///     One journey of a connection: a line ridden from one stop to another.
    /// </summary>
    public class Fahrt : Extensible
    {
        /// <summary>
        ///     optional; Line of the journey
        /// </summary>
        [JsonProperty("linie")]
        public string Linie;

        /// <summary>
        ///     required; ID of the boarding stop
        /// </summary>
        [JsonProperty("vonhalt")]
        public string VonHalt;

        /// <summary>
        ///     required; ID of the alighting stop
        /// </summary>
        [JsonProperty("bishalt")]
        public string BisHalt;

        /// <summary>
        ///     optional; Scheduled departure at the boarding stop
        /// </summary>
        [JsonProperty("abfahrt")]
        public DateTime? Abfahrt;

        /// <summary>
        ///     optional; Scheduled arrival at the alighting stop
        /// </summary>
        [JsonProperty("ankunft")]
        public DateTime? Ankunft;
    }
}
