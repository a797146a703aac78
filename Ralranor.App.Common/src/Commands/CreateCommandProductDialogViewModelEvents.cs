/*
 * Delegate types used as factories for product dialog view models. One builds a price level view
 * model from a parameter, an item, a value list and a limit flag; the other builds a tariff point
 * selection view model.
 */
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using System.Collections.Generic;

namespace Ralranor.App.Common.Commands
{
    public delegate IPriceLevelViewModel CreatePriceLevelViewModel(ProductParameterApp productParameter, ProductItem productItem, List<ParameterValueApp> parameterValueList, bool limitedPriceLevels);

    public delegate ITariffPointSelectionViewModel CreateTariffPointSelectionViewModel(ProductParameterApp productParameter, bool filterStations);
}
