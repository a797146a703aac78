using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.GenericSearchViewModel;
using Ralranor.App.Core.Utilities;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Default Enquiry View Model implementing the default behaviour.
    /// </summary>
    public interface IDefaultEnquiryViewModel : IBaseEnquiryViewModel
    {
        /// <summary>
        /// Sets/gets the visibility of the <see cref="TravelPointSearchResultMapView"/> view
        /// </summary>
        bool ShowMap { get; set; }

        /// <summary>
        /// Gets the header of the last trips section
        /// </summary>
        ITextResource LastTripsHeader { get; }

        /// <summary>
        /// Gets the data source for itineraries, which should be
        /// displayed on this screen
        /// </summary>
        IDataSource<TravelPoint> VisibleTravelPoints { get; }

        /// <summary>
        /// Gets the title of search button screen
        /// </summary>
        ITextResource SearchButtonTitle { get; }

        /// <summary>
        /// Gets the path to the "departure time" icon 
        /// </summary>
        IImage DepartureTimeImage { get; }

        /// <summary>
        /// Gets the path to the "destination" icon
        /// </summary>
        IImage DestinationImage { get; }

        /// <summary>
        /// Gets the path to the filter icon
        /// </summary>
        IImage FilterImage { get; }

        /// <summary>
        /// Gets the path to the start location icon
        /// </summary>
        IImage FromImage { get; }

        /// <summary>
        /// Gets the path to the "swap" icon.
        /// </summary>
        IImage SwapImage { get; }

        /// <summary>
        /// Gets the path to the "via" icon in active state
        /// </summary>
        IImage ViaActiveImage { get; }

        /// <summary>
        /// Gets the path to the "via" icon in inactive state
        /// </summary>
        IImage ViaInactiveImage { get; }

        /// <summary>
        /// Color for the user input rounded background rectangle
        /// </summary>
        IColor UserInputBackgroundColor { get; }

        /// <summary>
        /// Color for the locations images
        /// </summary>
        IColor UserInputLocationImageColor { get; }

        /// <summary>
        /// Color for the swap images
        /// </summary>
        IColor UserInputSwapImageColor { get; }

        /// <summary>
        /// Color for the time images
        /// </summary>
        IColor TimeImageColor { get; }

        /// <summary>
        /// Color for the filter image
        /// </summary>
        IColor FilterImageColor { get; }

        /// <summary>
        /// Gets the path to the full logo, which should be displayed on the main
        /// screen
        /// </summary>
        IImage Logo { get; }

        /// <summary>
        /// Sets external changes to the departure and the destination stations.
        /// This will also initiate a new search.
        /// </summary>
        /// <returns>>Asynchronous Task</returns>
        Task SetStationsFromExternal(TravelPoint startPoint, TravelPoint destinationPoint, DateTime? requestedDateTime);
    }

    /// <summary>
    /// Product Groups View Model implemeting the default behaviour.
    /// </summary>
    public interface IDefaultProductGroupsViewModel : IViewModel, IBackableViewModel
    {
        /// <summary>
        /// Contains all product groups available to the user
        /// corresponding to a certain connection
        /// </summary>
        IDataSource<object> ProductGroups { get; }

        /// <summary>
        /// Command to be executed when a ProductGroup needs
        /// to be selected
        /// </summary>
        ICommand SelectProductGroup { get; }

        /// <summary>
        /// Gets the visibility state of the via point
        /// </summary>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// Gets the name of the start point
        /// </summary>
        string StartPointName { get; }

        /// <summary>
        /// Gets the name of the via point
        /// </summary>
        string ViaPointName { get; }

        /// <summary>
        /// Gets the name of the destination point
        /// </summary>
        string DestinationPointName { get; }

        /// <summary>
        /// Gets the date time string used to display tariffs on the current screen
        /// </summary>
        string RequestDateTimeString { get; }

        /// <summary>
        /// Gets the testAutomationId for the selectable tariffs
        /// </summary>
        string ProductGroupsTestAutomationId { get; }

        /// <summary>
        /// Gets the path to the start point images
        /// </summary>
        IImage StartPointImage { get; }

        /// <summary>
        /// Gets the path to the via point images
        /// </summary>
        IImage ViaPointImage { get; }

        /// <summary>
        /// Gets the path to the destination point images
        /// </summary>
        IImage DestinationPointImage { get; }

        /// <summary>
        /// Gets the color of the divider lines
        /// </summary>
        IColor DividerColor { get; }

        /// <summary>
        /// Gets the color of the typed location images
        /// </summary>
        IColor TypedLocationImageColor { get; }

        /// <summary>
        /// Setup this instance to add a new range of connections to the view.
        /// </summary>
        /// <param name="connection">Connection to use to fill the view</param>
        /// <param name="viaPoint">Via point to use to fill the view</param>
        /// <param name="requestDateTimeString">Request date time string</param>
        void Setup(ConnectionModel connection, TravelPoint viaPoint, string requestDateTimeString);
    }

    /// <summary>
    /// Due to the cyclic dependencies in the Enquiry Screens, and the fact that
    /// the search screen contains several search providers, the enquiry screen
    /// can't be directly bound to the sont search provider, but employs a link through
    /// this viewmodel
    /// </summary>
    public interface IDefaultEnquirySearchViewModel : IGenericSearchViewModel<TypedLocation>
    {
        /// <summary>
        /// Gets the EnquiryInitializationConfig
        /// </summary>
        ICommonEnquiryInitializationConfig EnquiryInitializationConfig { get; }

        /// <summary>
        /// Gets the locate title
        /// </summary>
        ITextResource LocateButtonTitle { get; }

        /// <summary>
        /// Gets the map title
        /// </summary>
        ITextResource MapButtonTitle { get; }

        /// <summary>
        /// Gets the searchField placeholder
        /// </summary>
        ITextResource SearchFieldPlaceholder { get; }

        /// <summary>
        /// Gets the locate command
        /// </summary>
        ICommand LocateCommand { get; }

        /// <summary>
        /// Gets the open map command
        /// </summary>
        ICommand OpenMapCommand { get; }

        /// <summary>
        /// Gets the path to the <see cref="GeoFix"/>  image
        /// </summary>
        IImage LocateUserImage { get; }

        /// <summary>
        /// Gets the path to the <see cref="Map"/> image.
        /// </summary>
        IImage MapImage { get; }

        /// <summary>
        /// Gets the path to the <see cref="DeleteSearchText"/> image.
        /// </summary>
        IImage DeleteSearchTextImage { get; }

        /// <summary>
        /// Gets the locateUserButton testAutomationId
        /// </summary>
        string LocateTestAutomationId { get; }

        /// <summary>
        /// Gets the searchField testAutomationId
        /// </summary>
        string SearchFieldTestAutomationId { get; }

        /// <summary>
        /// Gets the visible points testAutomationId
        /// </summary>
        string VisiblePointsTestAutomationId { get; }

        /// <summary>
        /// Gets the searchField Colors
        /// </summary>
        SimpleTextInputColorsModel SearchFieldColors { get; }

        /// <summary>
        /// Gets the searchField Style
        /// </summary>
        TextInputStyleModel SearchFieldStyle { get; }

        /// <summary>
        /// Images color
        /// </summary>
        IColor ImagesColor { get; }

        /// <summary>
        /// Images Text color
        /// </summary>
        IColor ImagesTextColor { get; }

        /// <summary>
        /// Contains all visible points
        /// </summary>
        IDataSource<object> VisiblePoints { get; }

        /// <summary>
        /// Intializes the view model to be used with the provided search provider.
        /// </summary>
        /// <param name="searchProvider"></param>
        /// <param name="itemSelectedHandler">Action, which should be called after <see cref="ISearchProvider{TSearchObject}"/> selected a result</param>
        /// <param name="historyHelper">Provides the history model for this search screen mode</param>
        /// <param name="onlyStationsSelectable">Flag to indicate if users are allowed also select points and not only stations</param>
        void Setup(ISearchProvider<TypedLocation> searchProvider, Action<TypedLocation> itemSelectedHandler, ITravelEnquiryTypedLocationSearchHistoryService historyHelper, bool onlyStationsSelectable = false);
    }

    /// <summary>
    /// View model for picking the time part of the enquiry
    /// </summary>
    public interface IEnquiryDateAndTimePickerViewModel : IDateAndTimePickerViewModel
    {
        /// <summary>
        /// Used to specify, if the point is used as departure or destination
        /// Influences onyl the header of the time picker
        /// </summary>
        StopEventTypeEnum StopType { get; set; }

        /// <summary>
        /// Gets or sets the visibility of the date
        /// </summary>
        VisibilityState DateVisibility { get; set; }

        /// <summary>
        /// Gets or sets the visibility of the time
        /// </summary>
        VisibilityState TimeVisibility { get; set; }

        /// <summary>
        /// Gets/sets the labels for the departure, text
        /// </summary>
        ITextResource DepartureText { get; set; }

        /// <summary>
        /// Gets/sets the labels for the arrival text
        /// </summary>
        ITextResource ArrivalText { get; set; }

        /// <summary>
        /// Intializes the view model to be used with the provided search provider.
        /// </summary>
        /// <param name="pickerType">Departure, Arrival or current date</param>
        /// <param name="config">Config for the date picker</param>
        /// <param name="initialStopType">Departure, Arrival</param>
        void Setup(PickerType pickerType, DatePickerConfig config, StopEventTypeEnum initialStopType);
    }

    /// <summary>
    /// Called to refresh the connections if required
    /// </summary>
    public delegate Task<IEnumerable<ConnectionModel>> RefreshConnectionsDelegate(TravelPoint start, TravelPoint destination, IEnumerable<TravelPoint> viaTravelPoints, RequestParams requestParameters, bool checkNetworkConnection = true);

    /// <summary>
    /// Called to refresh the monitoring point of favourite stations if required
    /// </summary>
    public delegate Task RefreshFavouriteStationMonitorsDelegate();
}
