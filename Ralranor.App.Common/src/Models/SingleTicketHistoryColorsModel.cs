/*
 * Defines the header, detail, divider and background colours of a single ticket history item, with
 * a shared default instance.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class SingleTicketHistoryColorsModel : MenuItemColorsModel
    {
        public static SingleTicketHistoryColorsModel DEFAULT = new SingleTicketHistoryColorsModel();

        public IColor HeaderColor { get; set; } = CommonColor.SingleTicketHistoryItemHeader;
        public IColor DetailColor { get; set; } = CommonColor.SingleTicketHistoryItemDetail;
        public IColor DividerColor { get; set; } = CommonColor.SingleTicketHistoryItemDivider;

        /// <summary>
        /// Only the background is set here; the other three colours come from their initializers.
        /// </summary>
        public SingleTicketHistoryColorsModel()
        {
            BackgroundColor = CommonColor.SingleTicketHistoryItemBackground;
        }
    }
}
