namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    /// <summary>
    /// The tariff point selection opened for the start station.
    /// </summary>
    public interface IStartTariffPointSelectionViewModel : ITariffPointSelectionViewModel
    {
    }
}
