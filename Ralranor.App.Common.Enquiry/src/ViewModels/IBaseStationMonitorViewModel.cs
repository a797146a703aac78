using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Search form for a station board. The user picks a station by typing, by locating or from the
    /// last searches, together with a time, a stop event type and filters, and then starts the
    /// search. ShowFavourites and HideFavourites are separate properties so views can bind either
    /// one without a converter, which means they are expected to stay opposite to each other.
    /// SelectLastStation picks an entry from LastStationSearches, and StationClickCommand handles a
    /// tap on the station input. SearchButtonVisibility lets the search action be hidden until the
    /// input allows a search. The station input has both a style model and a color model, so layout
    /// and colors can be set apart. The many color properties are used only by this board's form
    /// and keep its theme apart from the connection search screens. LastSearchHeader titles the
    /// list of recent stations. The images for the time and filter buttons have no text, so
    /// DepartureTimeHint and FilterHint supply their accessible descriptions.
    /// </summary>
    public interface IBaseStationMonitorViewModel : IViewModel
    {
        /// <summary>
        /// Gets the type of the stop.
        /// </summary>
        /// <value>The type of the stop.</value>
        string StopType { get; }

        /// <summary>
        /// Gets the selected time.
        /// </summary>
        /// <value>The selected time.</value>
        string SelectedTime { get; }

        /// <summary>
        /// Gets the name of the station.
        /// </summary>
        /// <value>The name of the station.</value>
        string StationName { get; }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        ICommand SearchCommand { get; }

        /// <summary>
        /// Gets the select station command.
        /// </summary>
        /// <value>The select station command.</value>
        ICommand SelectStationCommand { get; }

        /// <summary>
        /// Gets the departure time command.
        /// </summary>
        /// <value>The departure time command.</value>
        ICommand DepartureTimeCommand { get; }

        /// <summary>
        /// Gets the locate command.
        /// </summary>
        /// <value>The locate command.</value>
        ICommand LocateCommand { get; }

        /// <summary>
        /// Gets the change stop event type command.
        /// </summary>
        /// <value>The change stop event type command.</value>
        ICommand ChangeStopEventTypeCommand { get; }

        /// <summary>
        /// Gets the select last station command.
        /// </summary>
        /// <value>The select last station command.</value>
        ICommand SelectLastStation { get; }

        /// <summary>
        /// Gets the filter command.
        /// </summary>
        /// <value>The filter command.</value>
        ICommand FilterCommand { get; }

        /// <summary>
        /// Gets the station click command.
        /// </summary>
        /// <value>The station click command.</value>
        ICommand StationClickCommand { get; }

        /// <summary>
        /// Gets the search button title.
        /// </summary>
        /// <value>The search button title.</value>
        ITextResource SearchButtonTitle { get; }

        /// <summary>
        /// Gets the station hint.
        /// </summary>
        /// <value>The station hint.</value>
        ITextResource StationHint { get; }

        /// <summary>
        /// Gets the last search header.
        /// </summary>
        /// <value>The last search header.</value>
        ITextResource LastSearchHeader { get; }

        /// <summary>
        /// Gets from hint.
        /// </summary>
        /// <value>From hint.</value>
        ITextResource FromHint { get; }

        /// <summary>
        /// Gets the location hint.
        /// </summary>
        /// <value>The location hint.</value>
        ITextResource LocationHint { get; }

        /// <summary>
        /// Gets the filter hint.
        /// </summary>
        /// <value>The filter hint.</value>
        ITextResource FilterHint { get; }

        /// <summary>
        /// Gets the departure time hint.
        /// </summary>
        /// <value>The departure time hint.</value>
        ITextResource DepartureTimeHint { get; }

        /// <summary>
        /// Gets the locate image.
        /// </summary>
        /// <value>The locate image.</value>
        IImage LocateImage { get; }

        /// <summary>
        /// Gets the logo.
        /// </summary>
        /// <value>The logo.</value>
        IImage Logo { get; }

        /// <summary>
        /// Gets the image of the departure time.
        /// </summary>
        /// <value>The image of the departure time.</value>
        IImage DepartureTimeImage { get; }

        /// <summary>
        /// Gets the image of the filter.
        /// </summary>
        /// <value>The image of the filter.</value>
        IImage FilterImage { get; }

        /// <summary>
        /// Gets a value indicating whether favourites are shown.
        /// </summary>
        /// <value><c>true</c> if favourites are shown; otherwise, <c>false</c>.</value>
        bool ShowFavourites { get; }

        /// <summary>
        /// Gets a value indicating whether favourites are hidden.
        /// </summary>
        /// <value><c>true</c> if favourites are hidden; otherwise, <c>false</c>.</value>
        bool HideFavourites { get; }

        /// <summary>
        /// Gets the color of the station monitor location image.
        /// </summary>
        /// <value>The color of the station monitor location image.</value>
        IColor StationMonitorLocationImageColor { get; }

        /// <summary>
        /// Gets the color of the station monitor filter and time background.
        /// </summary>
        /// <value>The color of the station monitor filter and time background.</value>
        IColor StationMonitorFilterAndTimeBackgroundColor { get; }

        /// <summary>
        /// Gets the color of the station monitor time image.
        /// </summary>
        /// <value>The color of the station monitor time image.</value>
        IColor StationMonitorTimeImageColor { get; }

        /// <summary>
        /// Gets the color of the station monitor time label.
        /// </summary>
        /// <value>The color of the station monitor time label.</value>
        IColor StationMonitorTimeLabelColor { get; }

        /// <summary>
        /// Gets the color of the station monitor stop type.
        /// </summary>
        /// <value>The color of the station monitor stop type.</value>
        IColor StationMonitorStopTypeColor { get; }

        /// <summary>
        /// Gets the color of the station monitor last searches.
        /// </summary>
        /// <value>The color of the station monitor last searches.</value>
        IColor StationMonitorLastSearchesColor { get; }

        /// <summary>
        /// Gets the search button colors.
        /// </summary>
        /// <value>The search button colors.</value>
        ButtonColorsModel SearchButtonColors { get; }

        /// <summary>
        /// Gets the station text input style.
        /// </summary>
        /// <value>The station text input style.</value>
        TextInputStyleModel StationTextInputStyle { get; }

        /// <summary>
        /// Gets the color of the station text input.
        /// </summary>
        /// <value>The color of the station text input.</value>
        SimpleTextInputColorsModel StationTextInputColors { get; }

        /// <summary>
        /// Gets the search button visibility.
        /// </summary>
        /// <value>The search button visibility.</value>
        VisibilityState SearchButtonVisibility { get; }

        /// <summary>
        /// Gets the last station searches.
        /// </summary>
        /// <value>The last station searches.</value>
        IDataSource<StationMonitorModel> LastStationSearches { get; }
    }
}
