/*
 * Holds a destination product parameter as a tariff point plus title and description resource ids.
 * Type is fixed to DestinationStationParameter when the object is created.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class DestinationStationParameter : IProductParameter
    {
        public ITariffPoint TariffPoint { get; set; }
        public ProductParameterType Type { get; } = ProductParameterType.DestinationStationParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
