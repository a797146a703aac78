using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

// ReSharper disable InconsistentNaming

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    /// <summary>
    /// One traveller in a fare request; inherits the extension list so fields outside this fixed
    /// set can still be sent. Only the type is mandatory, so an instance with just Typ set is a
    /// valid minimal traveller; null lists and a null age are allowed.
    /// </summary>
    public class Reisender : Extensible
    {
        /// <summary>
        ///     obligatorisch; Reisendentyp (Eintrag in der Nutzertypenliste) Identifikation TRAVELLER oder FLEETCUST
        /// </summary>
        [JsonProperty("typ")]
        public Element Typ;

        /// <summary>
        ///     optional; Alter
        /// </summary>
        [JsonProperty("alter")]
        public int? Alter;

        /// <summary>
        ///     optional; Personenbezogene Informationen (Name, Geburtsdatum usw.)
        /// </summary>
        [JsonProperty("fahrgastdaten")]
        public FahrgastDaten FahrgastDaten;

        /// <summary>
        ///     optional; Liste mit Medien (Ausweisen)
        /// </summary>
        [JsonProperty("idmedienliste")]
        public List<IdMedienDaten> IdMedienListe;

        /// <summary>
        ///     optional; Liste mit Identifikationen (Eintrag in der Rabattmedienlisite) für Rabattmedien (Jahresmarken usw.)
        /// </summary>
        [JsonProperty("rabattmedienliste")]
        public List<Element> RabattMedienListe;
    }
}
