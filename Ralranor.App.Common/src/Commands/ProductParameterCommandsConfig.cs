/*
 * Settings for product parameter handling: two flags plus the factory delegates that create tariff
 * point selection and price level view models.
 */
namespace Ralranor.App.Common.Commands
{
    public class ProductParameterCommandsConfig
    {
        public bool DisplayPriceLevelsAsListSelection { get; set; }
        public bool UseFilteredGattungsParameter { get; set; }
        public CreateTariffPointSelectionViewModel TariffPointSelectionViewModel { get; set; }
        public CreatePriceLevelViewModel PriceLevelViewModel { get; set; }
    }
}
