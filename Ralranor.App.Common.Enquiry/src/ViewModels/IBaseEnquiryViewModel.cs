using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Main connection search form. It holds start, optional via and destination points, the time
    /// and stop event type, filters, and the list of last connection searches. The test automation
    /// identifiers must stay stable for UI tests. The starting point is set asynchronously because
    /// setting it may involve more than an assignment, such as resolving a location, so callers
    /// should await SetStartingPointAsync before reading StartingPoint or searching.
    /// DefaultLocation is the point used when the user has chosen none. The via input, image and
    /// colors apply only while ViaVisibility shows the via row, which ChangeViaVisibilityCommand
    /// toggles. SelectLastConnection is settable, so the owner can replace what happens when a
    /// saved search is picked. The saved connection image colors are separate from the input ones
    /// so entries in the last search list can be styled apart from the form. SearchButtonVisibility
    /// and SwapButtonVisibility let the form hide actions that cannot be used yet.
    /// </summary>
    public interface IBaseEnquiryViewModel : IViewModel
    {
        /// <summary>
        /// TestAutomation: identifier for the start location 
        /// </summary>
        /// <value>The name for the test automation Id.</value>
        string FromTestAutomationId { get; }

        /// <summary>
        /// TestAutomation: identifier for the destination location 
        /// </summary>
        /// <value>The name for the test automation Id.</value>
        string DestinationTestAutomationId { get; }

        /// <summary>
        /// TestAutomation: identifier for the search button location 
        /// </summary>
        /// <value>The name for the test automation Id.</value>
        string SearchRelationButtonTestAutomationId { get; }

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
        /// Gets the destination.
        /// </summary>
        /// <value>The destination.</value>
        string Destination { get; }

        /// <summary>
        /// Gets from.
        /// </summary>
        /// <value>From.</value>
        string From { get; }

        /// <summary>
        /// Gets via.
        /// </summary>
        /// <value>Via.</value>
        string Via { get; }

        /// <summary>
        /// Gets from hint.
        /// </summary>
        /// <value>From hint.</value>
        ITextResource FromHint { get; }

        /// <summary>
        /// Gets swap hint.
        /// </summary>
        /// <value>Swap hint.</value>
        ITextResource SwapHint { get; }

        /// <summary>
        /// Gets location hint.
        /// </summary>
        /// <value>Location hint.</value>
        ITextResource LocationHint { get; }

        /// <summary>
        /// Gets filter hint.
        /// </summary>
        /// <value>Filter hint.</value>
        ITextResource FilterHint { get; }

        /// <summary>
        /// Gets the departure time hint.
        /// </summary>
        /// <value>The departure time hint.</value>
        ITextResource DepartureTimeHint { get; }

        /// <summary>
        /// Gets the destination hint.
        /// </summary>
        /// <value>The destination hint.</value>
        ITextResource DestinationHint { get; }

        /// <summary>
        /// Gets via hint.
        /// </summary>
        /// <value>Via hint.</value>
        ITextResource ViaHint { get; }

        /// <summary>
        /// Gets the locate command.
        /// </summary>
        /// <value>The locate command.</value>
        ICommand LocateCommand { get; }

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>The search command.</value>
        ICommand SearchCommand { get; }

        /// <summary>
        /// Gets the select destination command.
        /// </summary>
        /// <value>The select destination command.</value>
        ICommand SelectDestinationCommand { get; }

        /// <summary>
        /// Gets the select start command.
        /// </summary>
        /// <value>The select start command.</value>
        ICommand SelectStartCommand { get; }

        /// <summary>
        /// Gets the select via command.
        /// </summary>
        /// <value>The select via command.</value>
        ICommand SelectViaCommand { get; }

        /// <summary>
        /// Gets the change stop event type command.
        /// </summary>
        /// <value>The change stop event type command.</value>
        ICommand ChangeStopEventTypeCommand { get; }

        /// <summary>
        /// Gets the departure time command.
        /// </summary>
        /// <value>The departure time command.</value>
        ICommand DepartureTimeCommand { get; }

        /// <summary>
        /// Gets the filter command.
        /// </summary>
        /// <value>The filter command.</value>
        ICommand FilterCommand { get; }

        /// <summary>
        /// Gets the change via visibility command.
        /// </summary>
        /// <value>The change via visibility command.</value>
        ICommand ChangeViaVisibilityCommand { get; }

        /// <summary>
        /// Gets or sets the select last connection command.
        /// </summary>
        /// <value>The select last connection command.</value>
        ICommand SelectLastConnection { get; set; }

        /// <summary>
        /// Gets the swap start and destination point command.
        /// </summary>
        /// <value>The swap start and desintation point command.</value>
        ICommand SwapStartAndDestinationPoint { get; }

        /// <summary>
        /// Gets the color of the start image.
        /// </summary>
        /// <value>The color of the start image.</value>
        IColor StartImageColor { get; }

        /// <summary>
        /// Gets the color of the via image.
        /// </summary>
        /// <value>The color of the via image.</value>
        IColor ViaImageColor { get; }

        /// <summary>
        /// Gets the color of the destination image.
        /// </summary>
        /// <value>The color of the destination image.</value>
        IColor DestinationImageColor { get; }

        /// <summary>
        /// Gets the color of the saved connection start image.
        /// </summary>
        /// <value>The color of the saved connection start image.</value>
        IColor SavedConnectionStartImageColor { get; }

        /// <summary>
        /// Gets the color of the saved connection via image.
        /// </summary>
        /// <value>The color of the saved connection via image.</value>
        IColor SavedConnectionViaImageColor { get; }

        /// <summary>
        /// Gets the color of the saved connection destination image.
        /// </summary>
        /// <value>The color of the saved connection destination image.</value>
        IColor SavedConnectionDestinationImageColor { get; }

        /// <summary>
        /// Gets the locate image.
        /// </summary>
        /// <value>The locate image.</value>
        IImage LocateImage { get; }

        /// <summary>
        /// Gets the search button colors.
        /// </summary>
        /// <value>The search button colors.</value>
        ButtonColorsModel SearchButtonColors { get; }

        /// <summary>
        /// Gets the color of the start input.
        /// </summary>
        /// <value>The color of the start input.</value>
        SimpleTextInputColorsModel StartInputColors { get; }

        /// <summary>
        /// Gets the color of the via input.
        /// </summary>
        /// <value>The color of the via input.</value>
        SimpleTextInputColorsModel ViaInputColors { get; }

        /// <summary>
        /// Gets the color of the destination input.
        /// </summary>
        /// <value>The color of the destination input.</value>
        SimpleTextInputColorsModel DestinationInputColors { get; }

        /// <summary>
        /// Gets the starting point.
        /// </summary>
        /// <value>The starting point.</value>
        TravelPoint StartingPoint { get; }

        /// <summary>
        /// Gets the via point.
        /// </summary>
        /// <value>The via point.</value>
        TravelPoint ViaPoint { get; }

        /// <summary>
        /// Gets the default location.
        /// </summary>
        /// <value>The default location.</value>
        TravelPoint DefaultLocation { get; }

        /// <summary>
        /// Gets the destination point.
        /// </summary>
        /// <value>The destination point.</value>
        TravelPoint DestinationPoint { get; }

        /// <summary>
        /// Sets the starting point asynchronously.
        /// </summary>
        /// <returns>The starting point asynchronous.</returns>
        /// <param name="newStartPoint">New start point.</param>
        Task SetStartingPointAsync(TravelPoint newStartPoint);

        /// <summary>
        /// Gets the search button visibility.
        /// </summary>
        /// <value>The search button visibility.</value>
        VisibilityState SearchButtonVisibility { get; }

        /// <summary>
        /// Gets the swap button visibility.
        /// </summary>
        /// <value>The swap button visibility.</value>
        VisibilityState SwapButtonVisibility { get; }

        /// <summary>
        /// Gets the via visibility.
        /// </summary>
        /// <value>The via visibility.</value>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// Gets the request parameters.
        /// </summary>
        /// <value>The request parameters.</value>
        RequestParams RequestParameters { get; }

        /// <summary>
        /// Gets the last connection searches.
        /// </summary>
        /// <value>The last connection searches.</value>
        IDataSource<TravelEnquirySavedConnectionModel> LastConnectionSearches { get; }
    }
}
