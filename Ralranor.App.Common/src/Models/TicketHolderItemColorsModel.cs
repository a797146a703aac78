/*
 * A color set for a ticket holder item. It adds header, detail and border colors to the inherited
 * menu item colors and replaces the background default.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class TicketHolderItemColorsModel : MenuItemColorsModel
    {
        public IColor HeaderColor { get; set; } = CommonColor.TicketHolderItemHeader;
        public IColor DetailColor { get; set; } = CommonColor.TicketHolderItemDetail;
        public IColor BorderColor { get; set; } = CommonColor.TicketHolderItemBorder;

        public TicketHolderItemColorsModel()
        {
            // The base constructor runs before this body, so this value overrides any background
            // the base sets.
            BackgroundColor = CommonColor.TicketHolderItemBackground;
        }

        /// <summary>
        /// This is one shared mutable instance, so changing its properties affects every user of
        /// DEFAULT.
        /// </summary>
        public static TicketHolderItemColorsModel DEFAULT = new TicketHolderItemColorsModel();
    }
}
