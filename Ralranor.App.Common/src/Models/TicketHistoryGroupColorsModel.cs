/*
 * Reuses the header item colours for ticket history groups; this constructor runs after the base
 * one, so only the header colour differs.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class TicketHistoryGroupColorsModel : HeaderItemColorsModel
    {
        public static TicketHistoryGroupColorsModel DEFAULT = new TicketHistoryGroupColorsModel();

        public TicketHistoryGroupColorsModel()
        {
            HeaderColor = CommonColor.TicketGroupPresentationHeader;
        }
    }
}
