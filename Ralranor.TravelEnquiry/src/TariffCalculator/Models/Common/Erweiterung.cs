/*
 * Numbered extension entry whose value is untyped, so any JSON value fits.
 */
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    public class Erweiterung
    {
        [JsonProperty("nr")]
        public string Nr;

        [JsonProperty("wert")]
        public object Wert;
    }
}
