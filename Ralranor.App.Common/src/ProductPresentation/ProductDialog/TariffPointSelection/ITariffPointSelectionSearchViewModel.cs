/*
 * Declares the contract of a search menu for choosing a station as a tariff point. It holds the
 * search text, the user location and the parameter value being filled, and it exposes commands to
 * locate the user, open a map, clear the search text and select a station. It extends
 * IMenuViewModel and exposes the same TariffPointSelectionViewModelConfig type as the map-based
 * selection view model.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    public interface ITariffPointSelectionSearchViewModel : IMenuViewModel
    {
        bool FilterStations { get; set; }

        IParameterValueApp Param { get; set; }

        LatLngLocation UserLocation { get; set; }

        bool IsDefaultLocation { get; set; }

        /// <summary>
        /// Get-only here, unlike the settable SelectedStation on ITariffPointSelectionViewModel.
        /// </summary>
        StationModel SelectedStation { get; }

        TariffPointSelectionViewModelConfig TariffPointSelectionConfig { get; }

        IColor ImagesColor { get; }

        IColor ImagesTextColor { get; }

        ITextResource LocateButtonTitle { get; }

        ITextResource MapButtonTitle { get; }

        IImage LocateUserImage { get; }

        IImage MapImage { get; }

        ICommand LocateCommand { get; }

        ICommand OpenMapCommand { get; }

        ICommand DeleteSearchTextCommand { get; }

        ICommand SelectStationCommand { get; }

        IImage DeleteSearchTextImage { get; }

        string TextFieldPlaceholder { get; }

        IColor DeleteSearchTextImageColor { get; }

        string SearchBarTestAutomationId { get; }

        string ClearSearchButtonTestAutomationId { get; }

        string SearchText { get; set; }

        SimpleTextInputColorsModel SearchFieldColors { get; }
    }
}
