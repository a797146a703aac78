using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

// ReSharper disable InconsistentNaming
namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    /// <summary>
    ///     One request for fare quotes: the connections to price.
    /// </summary>
    public class Anfrage : Extensible
    {
        /// <summary>
        ///     required; Connections to be priced
        /// </summary>
        [JsonProperty("verbindungsliste")]
        public List<Verbindung> VerbindungsListe;
    }
}
