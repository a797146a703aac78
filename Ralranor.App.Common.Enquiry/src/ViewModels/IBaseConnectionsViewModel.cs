using System.Collections.Generic;
using System.ComponentModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Lists the connections found for one search. Setup hands over the initial connections, the
    /// via point, the request parameters and the delegate used to refresh. The via text and via
    /// image matter only when ViaVisibility is visible. The Connections source holds plain objects,
    /// so it can mix entries of different kinds. The test automation identifiers have to stay fixed
    /// so that UI tests can find the progress bar, the buy ticket button and the list.
    /// IsRefreshInProgress is a visibility state rather than a bool, so a view can bind it straight
    /// to the reload indicator.
    /// </summary>
    public interface IBaseConnectionsViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        /// <summary>
        /// Gets the via point.
        /// </summary>
        /// <value>The via point.</value>
        TravelPoint ViaPoint { get; }

        /// <summary>
        /// The RequestParameter of the Enquiry.
        /// </summary>
        /// <value>The reqParams.</value>
        RequestParams ReqParams { get; }

        /// <summary>
        /// Gets the refresh connections method.
        /// </summary>
        /// <value>The refresh connections.</value>
        RefreshConnectionsDelegate RefreshConnections { get; }

        /// <summary>
        /// Initial connections.
        /// </summary>
        /// <value>The connections.</value>
        IEnumerable<ConnectionModel> ConnectionsInit { get; }

        /// <summary>
        /// Gets the text for the start time
        /// </summary>
        /// <value>The start time.</value>
        string StartText { get; }

        /// <summary>
        /// Gets the text for the via time
        /// </summary>
        /// <value>The via time.</value>
        string ViaText { get; }

        /// <summary>
        /// Gets the text for the destination time
        /// </summary>
        /// <value>The destination time.</value>
        string DestinationText { get; }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <value>The date time.</value>
        string RequestDateTimeString { get; }

        /// <summary>
        /// Gets the progress bar test automation identifier.
        /// </summary>
        /// <value>The progress bar test automation identifier.</value>
        string ProgressBarTestAutomationId { get; }

        /// <summary>
        /// Gets the buy ticket button test automation identifier.
        /// </summary>
        /// <value>The buy ticket button test automation identifier.</value>
        string BuyTicketButtonTestAutomationId { get; }

        /// <summary>
        /// Gets the connections test automation identifier.
        /// </summary>
        /// <value>The connections test automation identifier.</value>
        string ConnectionsTestAutomationId { get; }

        /// <summary>
        /// Gets the start image.
        /// </summary>
        /// <value>The start image.</value>
        IImage StartImage { get; }

        /// <summary>
        /// Gets the via image.
        /// </summary>
        /// <value>The via image.</value>
        IImage ViaImage { get; }

        /// <summary>
        /// Gets the destination image.
        /// </summary>
        /// <value>The destination image.</value>
        IImage DestinationImage { get; }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>The refresh command.</value>
        ICommand RefreshCommand { get; }

        /// <summary>
        /// Gets the select connection command.
        /// </summary>
        /// <value>The select connection.</value>
        ICommand SelectConnection { get; }

        /// <summary>
        /// Gets the buy ticket command.
        /// </summary>
        /// <value>The buy ticket command.</value>
        ICommand BuyTicketCommand { get; }

        /// <summary>
        /// Gets the open connection info command.
        /// </summary>
        /// <value>The open connection info command.</value>
        ICommand OpenConnectionInfo { get; }

        /// <summary>
        /// Gets the color of the typed location image.
        /// </summary>
        /// <value>The color of the typed location image.</value>
        IColor TypedLocationImageColor { get; }

        /// <summary>
        /// Gets the color of the sections.
        /// </summary>
        /// <value>The color of the sections.</value>
        IColor SectionsColor { get; }

        /// <summary>
        /// Gets the color of the text info.
        /// </summary>
        /// <value>The color of the text info.</value>
        IColor TextInfoColor { get; }

        /// <summary>
        /// Gets the divider color.
        /// </summary>
        /// <value>The color of the divider.</value>
        IColor DividerColor { get; }

        /// <summary>
        /// Gets the color of the text color.
        /// </summary>
        /// <value>The color of the text color.</value>
        IColor TextColor { get; }

        /// <summary>
        /// Gets the color of the stations background.
        /// </summary>
        /// <value>The color of the stations background.</value>
        IColor StationsBackgroundColor { get; }

        /// <summary>
        /// Gets the color of the text info background.
        /// </summary>
        /// <value>The color of the text info background.</value>
        IColor TextInfoBackgroundColor { get; }

        /// <summary>
        /// Gets the via visibility.
        /// </summary>
        /// <value>The via visibility.</value>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// Gets the visibility of the reload indicator.
        /// </summary>
        /// <value>The visibility of the reload indicator.</value>
        VisibilityState IsRefreshInProgress { get; }

        /// <summary>
        /// The data source for the connections.
        /// </summary>
        /// <value>The sections.</value>
        IDataSource<object> Connections { get; }

        /// <summary>
        /// Setup the specified connections, viaPoint, reqParams and refreshDelegate.
        /// </summary>
        /// <param name="connections">Connections.</param>
        /// <param name="viaPoint">Via point.</param>
        /// <param name="reqParams">Req parameters.</param>
        /// <param name="refreshDelegate">Refresh delegate.</param>
        void Setup(IEnumerable<ConnectionModel> connections, TravelPoint viaPoint, RequestParams reqParams, RefreshConnectionsDelegate refreshDelegate);

    }
}
