using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Response
{
    /// <summary>
    ///     The tickets found for one request.
    /// </summary>
    public class Antwort : Extensible
    {
        [JsonProperty("ticketdatenliste")]
        public List<TicketDaten> TicketDatenListe;
    }
}
