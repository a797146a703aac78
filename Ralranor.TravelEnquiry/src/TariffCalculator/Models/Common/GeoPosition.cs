using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    /// <summary>
    ///     This object describes a geographical position.
    /// </summary>
    public class GeoPosition
    {
        /// <summary>
        ///     optional; Latitude in degree
        /// </summary>
        [JsonProperty("lat")]
        public double? Lat;

        /// <summary>
        ///     optional; Longitude in degree
        /// </summary>
        [JsonProperty("lon")]
        public double? Lon;
    }
}
