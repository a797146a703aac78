/*
 * Base class giving derived tariff models an optional list of Erweiterung entries under one JSON
 * name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Common
{
    // ReSharper disable InconsistentNaming
#pragma warning disable 649
    public class Extensible
    {
        [JsonProperty("erweiterungsliste")]
        public List<Erweiterung> ErweiterungsListe;
    }
}
