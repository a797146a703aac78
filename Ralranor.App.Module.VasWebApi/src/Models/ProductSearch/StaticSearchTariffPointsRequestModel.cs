/*
 * Request carrying only a version string for a tariff point lookup.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class StaticSearchTariffPointsRequestModel
    {
        public string Version { get; set; }
    }
}
