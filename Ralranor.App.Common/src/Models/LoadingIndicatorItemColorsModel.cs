/*
 * Defines the colour pair of a loading indicator, a content colour and a background, in a default
 * form and in one variant each for connections, stations, tariff point selection search and ticket
 * history.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class LoadingIndicatorItemColorsModel : MenuItemColorsModel
    {
        public static LoadingIndicatorItemColorsModel DEFAULT = new LoadingIndicatorItemColorsModel();
        /// <summary>
        /// Each variant is built by the constructor and then has both colours replaced by its
        /// object initializer, so the constructor's background survives only in DEFAULT.
        /// </summary>
        public static LoadingIndicatorItemColorsModel CONNECTIONS = new LoadingIndicatorItemColorsModel
        {
            ContentColor = CommonColor.LoadingIndicatorItemConnections,
            BackgroundColor = CommonColor.LoadingIndicatorItemBackgroundConnections
        };
        public static LoadingIndicatorItemColorsModel STATIONS = new LoadingIndicatorItemColorsModel
        {
            ContentColor = CommonColor.LoadingIndicatorItemStations,
            BackgroundColor = CommonColor.LoadingIndicatorItemBackgroundStations
        };
        public static LoadingIndicatorItemColorsModel TARIFF_POINT_SELECTION_SEARCH = new LoadingIndicatorItemColorsModel
        {
            ContentColor = CommonColor.LoadingIndicatorItemTariffPointSelectionSearch,
            BackgroundColor = CommonColor.LoadingIndicatorItemBackgroundTariffPointSelectionSearch
        };
        public static LoadingIndicatorItemColorsModel TICKET_HISTORY = new LoadingIndicatorItemColorsModel
        {
            ContentColor = CommonColor.LoadingIndicatorItemTicketHistory,
            BackgroundColor = CommonColor.LoadingIndicatorItemBackgroundTicketHistory
        };

        /// <summary>
        /// Content colour of the indicator; every named variant sets this together with
        /// BackgroundColor.
        /// </summary>
        public IColor ContentColor { get; set; } = CommonColor.LoadingIndicatorItem;

        public LoadingIndicatorItemColorsModel()
        {
            BackgroundColor = CommonColor.LoadingIndicatorItemBackground;
        }
    }
}
