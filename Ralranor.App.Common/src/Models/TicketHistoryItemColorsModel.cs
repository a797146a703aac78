/*
 * Holds the background, header, detail and indicator image colours of a ticket history item; it
 * does not derive from MenuItemColorsModel, so it declares its own BackgroundColor with a default.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class TicketHistoryItemColorsModel
    {
        public IColor BackgroundColor { get; set; } = CommonColor.TicketHistoryItemBackground;
        public IColor HeaderColor { get; set; } = CommonColor.TicketHistoryItemHeader;
        public IColor DetailColor { get; set; } = CommonColor.TicketHistoryItemDetail;
        public IColor IndicatorImageColor { get; set; } = CommonColor.TicketHistoryItemIndicatorImage;
    }
}
