/*
 * Adds no members to ITariffPointSelectionViewModel; it only gives the brand's tariff point
 * selection view model its own type.
 */
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaTariffPointSelectionViewModel : ITariffPointSelectionViewModel
    {
    }
}
