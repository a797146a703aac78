using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    /// <summary>
    ///     The response returns the object element
    /// </summary>
    public class Element
    {
        /// <summary>
        ///     required; Number of entry in the list.
        /// </summary>
        [JsonProperty("nr")]
        public string Nr;

        /// <summary>
        ///     optional; Name of entry in listm
        /// </summary>
        [JsonProperty("name")]
        public string Name;

        /// <summary>
        ///     optional; Language domain for names of entry
        /// </summary>
        [JsonProperty("domaene")]
        public string Domaene;
    }
}
