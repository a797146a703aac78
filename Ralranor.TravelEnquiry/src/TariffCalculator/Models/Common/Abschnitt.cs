using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    // ReSharper disable once InconsistentNaming
    public class Abschnitt
    {
        /// <summary>
        ///     required; Reference to the connection
        /// </summary>
        [JsonProperty("verbindung")]
        public long Verbindung;

        /// <summary>
        ///     required; Reference to the first section of connection to be applied to the request.
        /// </summary>
        [JsonProperty("vonfahrt")]
        public long VonFahrt;

        /// <summary>
        ///     required; Reference to the last section of connection to be applied to the request.
        /// </summary>
        [JsonProperty("bisfahrt")]
        public long BisFahrt;

        /// <summary>
        ///     required; Reference to the first stop to be applied to the request (within the first part of connection).
        /// </summary>
        [JsonProperty("vonhalt")]
        public long VonHalt;

        /// <summary>
        ///     required; Reference to the last stop to be applied to the request (within the last part of connection).
        /// </summary>
        [JsonProperty("bishalt")]
        public long BisHalt;
    }
}
