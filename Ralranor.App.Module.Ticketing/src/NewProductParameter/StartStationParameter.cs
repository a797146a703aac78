/*
 * Holds a start product parameter as a tariff point plus title and description resource ids. Type
 * is always StartStationParameter.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class StartStationParameter : IProductParameter
    {
        public ITariffPoint TariffPoint { get; set; }
        public ProductParameterType Type => ProductParameterType.StartStationParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
