using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Response
{
    /// <summary>
    ///     One calculated ticket: the input data that identify it and its display text.
    /// </summary>
    public class TicketDaten : Extensible
    {
        [JsonProperty("eingabedaten")]
        public EingabeDaten EingabeDaten;

        [JsonProperty("anzeigetext")]
        public string AnzeigeText;
    }
}
