using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    // ReSharper disable once InconsistentNaming

    /// <summary>
    ///     List of Fare Quotes to calculate, with request of a list of tickets.
    /// </summary>
    public class TcRequest
    {
        /// <summary>
        ///     required; List of requests for quotations for fares
        /// </summary>
        [JsonProperty("anfrageliste")]
        public List<Anfrage> AnfrageListe;
    }
}
