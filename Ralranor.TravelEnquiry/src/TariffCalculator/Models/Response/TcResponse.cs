using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Response
{
    /// <summary>
    ///     Answers to a TcRequest, one per request in the order they were sent.
    /// </summary>
    public class TcResponse
    {
        [JsonProperty("antwortliste")]
        public List<Antwort> AntwortListe;
    }
}
