/*
 * Contract for a price level choice view model. Setup takes the parameter, product item, parameter
 * value list and limit flag, and is the only setter in this contract for the matching read-only
 * properties. PriceLevels, the select and close commands, IsSelectionValid and the done button's
 * label and colours supply the view.
 */
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public interface IPriceLevelViewModel : IViewModel
    {
        ITextResource DoneButtonLabel { get; }

        bool IsSelectionValid { get; }

        IDataSource<SinglePriceLevelModel> PriceLevels { get; }

        ButtonColorsModel DoneButtonColors { get; }

        IImage BackgroundImage { get; }

        ICommand CloseCommand { get; }

        ICommand SelectItemCommand { get; }

        string SelectButtonTestAutomationId { get; }

        ProductParameterApp ProductParameter { get; }

        ProductItem ProductItem { get; }

        List<ParameterValueApp> ParameterValueList { get; }

        bool LimitedPriceLevels { get; }

        void Setup(ProductParameterApp productParameter, ProductItem productItem, List<ParameterValueApp> parameterValueList, bool limitedPriceLevels);
    }
}
