namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    /// <summary>
    /// The tariff point selection opened for the destination station.
    /// </summary>
    public interface IDestinationTariffPointSelectionViewModel : ITariffPointSelectionViewModel
    {
    }
}
