using System;
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming
// ReSharper disable InheritdocConsiderUsage
// ReSharper disable UnusedMember.Global
namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    /// <summary>
    ///     optional; Object contains types of tickets requested from the system - based on the main calculation parameters. If
    ///     the ticket is not existing, it is defined in the rules layer by a new combination(pv,fkvp, parameterset)
    /// </summary>
    public class EingabeDaten : Extensible
    {
        /// <summary>
        ///     required; Version of interface
        /// </summary>
        [JsonProperty("version")]
        public string Version;

        /// <summary>
        ///     required; Ticket model (Eintrag in der PV-Modelliste)
        /// </summary>
        [JsonProperty("pv")]
        public Element Pv;

        /// <summary>
        ///     required; Fare structures (Eintrag in der FKVP-Modelliste)
        /// </summary>
        [JsonProperty("fkvp")]
        public Element Fkvp;

        /// <summary>
        ///     optional; Product (Eintrag in der Produktliste)
        /// </summary>
        [JsonProperty("produkt")]
        public Element Produkt;

        /// <summary>
        ///     optional; Identification of the Product description in the ticket shop (Eintrag in der Produkt-Bezeichnung-Liste)
        /// </summary>
        [JsonProperty("produktbezeichnung")]
        public Element ProduktBezeichnung;

        /// <summary>
        ///     optional; Tariff management (Eintrag in der Gebietsparameter-Liste)
        /// </summary>
        [JsonProperty("gebietsparameter")]
        public Element GebietsParameter;

        /// <summary>
        ///     optional; Traveller details (Eintrag in der Nutzerparameter Liste)
        /// </summary>
        [JsonProperty("nutzerparameter")]
        public Element NutzerParameter;

        /// <summary>
        ///     optional; Duration of validity of the returned ticket (Eintrag in der Zeitparameter-Liste)
        /// </summary>
        [JsonProperty("zeitparameter")]
        public Element ZeitParameter;

        /// <summary>
        ///     optional; Optional service options of the returned ticket (Eintrag in der Serviceparameter-Liste)
        /// </summary>
        [JsonProperty("serviceparameter")]
        public Element ServiceParameter;

        /// <summary>
        ///     optional; Additional parameters for an individual control / check of the returned ticket (Eintrag in der
        ///     Zusatzparameter-Liste)
        /// </summary>
        [JsonProperty("zusatzparameter")]
        public Element ZusatzParameter;

        /// <summary>
        ///     optional; Starting time of validity as of stipulated. A special form of inquiry: "An example superstar membership
        ///     card valid from the 24th February..."
        /// </summary>
        [JsonProperty("gueltigkeitsbeginn")]
        public DateTime? GueltigkeitsBeginn;

        /// <summary>
        ///     optional; Ending time of validity as of stipulated
        /// </summary>
        [JsonProperty("gueltigkeitsende")]
        public DateTime? GueltigkeitsEnde;

        /// <summary>
        ///     optional; List with validity areas (Netze, Tarifbereiche und Gebiete)
        /// </summary>
        [JsonProperty("gueltigkeitsraum")]
        public List<Element> GueltigkeitsRaum;

        /// <summary>
        ///     optional; List with area groups
        /// </summary>
        [JsonProperty("flaechengruppenliste")]
        public List<Element> FlaechenGruppenListe;
    }
}
