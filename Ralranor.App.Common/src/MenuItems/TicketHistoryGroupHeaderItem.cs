using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// A styled header for grouping ticket history, whose font comes from the app's registered
    /// fonts.
    /// </summary>
    public class TicketHistoryGroupHeaderItem : StyledHeaderMenuItem
    {
        public TicketHistoryGroupHeaderItem(ICoreApp coreApp, TicketHistoryGroupColorsModel colors = null) : base(colors)
        {
            // The IFonts service result is dereferenced directly, so the service must be
            // registered before this item is created.
            this.Font = coreApp.GetService<IFonts>().TicketHistoryItemHeader;
        }
    }
}
