/*
 * Declares the contract of a map-backed station picker that fills a product parameter. Setup
 * receives the IProductParameterApp and a station filter flag, TariffPoints supplies the candidate
 * stations, and SelectedStation holds the current choice, which the select button and the select
 * commands act on. Camera control runs through SetCameraPosition and the settable CameraZoom,
 * while ZoomToLocation is a settable callback. Visibility states cover the map, the station list,
 * the no-GPS view, loading indicators and the Google Maps consent panel. GetCurrentUserLocation
 * takes a flag that decides whether it may ask for location permission.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Stations;
using static Ralranor.App.UITest.Shared.UITestAutomation;

using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection
{
    public interface ITariffPointSelectionViewModel : IViewModel
    {
        TariffPointSelectionViewModelConfig Config { get; }

        IDataSource<StationModel> TariffPoints { get; }

        StationModel SelectedStation { get; set; }

        float CameraZoom { get; set; }

        bool FilterStations { get; set; }

        bool IsMapFullScreen { get; }

        IStationCache StationCache { get; }

        SimpleTextInputColorsModel SearchFieldColors { get; }

        IColor NoGPSImageColor { get; }

        IColor SearchImageColor { get; }

        /// <summary>
        /// Typed as Id from the statically imported UITestAutomation, unlike the string test
        /// automation ids around it.
        /// </summary>
        Id ClearSearchButtonTestAutomationId { get; }

        string SearchBarTestAutomationId { get; }

        string BackImageTestAutomationId { get; }

        string SearchImageTestAutomationId { get; }

        string MapFullScreenTestAutomationId { get; }

        string SelectButtonTestAutomationId { get; }

        ICommand MapLocateCommand { get; }

        ButtonColorsModel SelectButtonColors { get; }

        ICommand SelectStationButtonCommand { get; }

        ICommand MapFullScreenCommand { get; }

        ICommand OpenSearchViewCommand { get; }

        ICommand NoGpsViewCommand { get; }

        IParameterValueApp Parameter { get; set; }

        /// <summary>
        /// A settable delegate that takes a location and a bool; invoking it directly while it is
        /// null throws a NullReferenceException.
        /// </summary>
        Action<LatLngLocation, bool> ZoomToLocation { get; set; }

        ICommand SelectStationCommand { get; }

        ICommand GoogleMapsConsentButtonCommand { get; }

        ICommand GoogleMapsConsentLinkCommand { get; }

        bool SelectButtonEnabled { get; }

        VisibilityState UserLocationProgressVisibility { get; }

        VisibilityState OpenSearchViewCommandVisibility { get; }

        VisibilityState MapVisibility { get; }

        VisibilityState MapLocationButtonVisibility { get; }

        VisibilityState LoadingIndicatorStationsNearBy { get; set; }

        VisibilityState NoGpsVisibility { get; }

        VisibilityState NoStationsTextVisibility { get; }

        VisibilityState SelectButtonVisibility { get; }

        VisibilityState StationListVisibility { get; }

        VisibilityState GoogleMapsConsentVisibility { get; }

        IProductParameterApp ProductParameter { get; }

        ITextResource ActivateLocationViaClickLabel { get; }

        ITextResource Header { get; }

        string SelectButtonTitle { get; }

        ITextResource NoAccessToLocation { get; }

        ITextResource NoStationsVisible { get; }

        ITextResource ShowStationsNearby { get; }

        IImage NoGpsLocationImage { get; }

        IImage LocationImage { get; }

        IImage MapFullScreenImage { get; }

        IImage MapLocateImage { get; }

        IImage SearchImage { get; }

        ITextResource GoogleMapsConsentText { get; }

        ITextResource GoogleMapsConsentLink { get; }

        ITextResource GoogleMapsConsentButton { get; }

        IColor GoogleMapsLinkColor { get; }

        ButtonColorsModel GoogleMapsConsentButtonColors { get; }

        /// <summary>
        /// The radius is a whole number of meters as an int, for example 500 for half a kilometer
        /// around centerLatLng.
        /// </summary>
        void SetCameraPosition(LatLngLocation centerLatLng, int radiusInMeter);

        /// <summary>
        /// The interface's way of supplying the IProductParameterApp, since the ProductParameter
        /// property is read-only here.
        /// </summary>
        void Setup(IProductParameterApp productParameter, bool filterStations);

        /// <summary>
        /// Returns only a Task and no location value; the bool decides whether a permission request
        /// is allowed.
        /// </summary>
        Task GetCurrentUserLocation(bool withPermissionRequest);
    }
}
