using Newtonsoft.Json;

// ReSharper disable InconsistentNaming
namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    /// <summary>
    /// Usage state of a calculated ticket, pairing the PV and FKVP list positions with display
    /// texts and barcode data. The C# field Kvp is bound to the JSON name "fkvp", so renaming the
    /// field does not change the wire format, but changing the attribute does. ReisendenBezug is a
    /// non-nullable long, so an absent value reads as 0.
    /// </summary>
    public class NutzungsZustand : Extensible
    {
        /// <summary>
        ///     required; PersonAccessCard (PV) list position of the ticket.
        /// </summary>
        [JsonProperty("pv")]
        public Element Pv;

        /// <summary>
        ///     required; FareCalculationCutPositionSet (FKVP) list position for the ticket.
        /// </summary>
        [JsonProperty("fkvp")]
        public Element Kvp;

        /// <summary>
        ///     optional; Nonbindingly transferred text with the customer contract number (customer service code e.g. excursion
        ///     ticket from the KVP "Alles gut" customer )
        /// </summary>
        [JsonProperty("kunde")]
        public string Kunde;

        /// <summary>
        ///     optional; Text which was prepared by the tariff calculator for printing or displaying at the computer screen .
        /// </summary>
        [JsonProperty("anzeigetext")]
        public string AnzeigeText;

        /// <summary>
        ///     optional; Text which was prepared by the tariff calculator for the displaying, e.g. on the
        ///     ticket-vending-machine-display to select the right product
        /// </summary>
        [JsonProperty("auswahltext")]
        public string AuswahlText;

        /// <summary>
        ///     optional; Barcode in binary coded format , which was prepared by the tariff calculator to be printed or displayed
        /// </summary>
        [JsonProperty("binaerdaten")]
        public object BinaerDaten;

        /// <summary>
        ///     required; Identifier of the addressed passenger (references a PV -Trip list entry);
        /// </summary>
        [JsonProperty("reisendenbezug")]
        public long ReisendenBezug;
    }
}
