/*
 * Carries only a version string for a static tariff point search.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    public class StaticSearchTariffPointsRequest
    {
        public string Version { get; set; }
    }
}
