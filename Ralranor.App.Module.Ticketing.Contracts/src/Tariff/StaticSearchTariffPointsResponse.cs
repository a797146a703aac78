/*
 * Returns a version string together with a sequence of tariff point identifiers as strings.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    public class StaticSearchTariffPointsResponse
    {
        public string Version { get; set; }
        public IEnumerable<string> TariffPointIdents { get; set; }
    }
}
