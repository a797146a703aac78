/*
 * Color set for a list item with a closed and an opened state, built on MenuItemColorsModel. Each
 * element (title image, text, info image) has one color per state, and all default to CommonColor
 * entries.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class ClosableListItemColorsModel : MenuItemColorsModel
    {
        public ClosableListItemColorsModel()
        {
            // Replaces the inherited background with the closable-list theme color.
            BackgroundColor = CommonColor.ClosableListItemBackground;
        }

        /// <summary>
        /// Shared instance, so a property change on it is seen by every user of DEFAULT.
        /// </summary>
        public static ClosableListItemColorsModel DEFAULT = new ClosableListItemColorsModel();

        /// <summary>
        /// Each element has a Closed and an Opened property, and the view picks one of the pair by
        /// the item's current state.
        /// </summary>
        public Core.Contracts.UserInterface.Style.IColor TitleImageColorClosed { get; set; } = CommonColor.ClosableListItemTitleImageClosed;
        public Core.Contracts.UserInterface.Style.IColor TitleImageColorOpened { get; set; } = CommonColor.ClosableListItemTitleImageOpened;
        public Core.Contracts.UserInterface.Style.IColor TextColorClosed { get; set; } = CommonColor.ClosableListItemTextClosed;
        public Core.Contracts.UserInterface.Style.IColor TextColorOpened { get; set; } = CommonColor.ClosableListItemTextOpened;
        public Core.Contracts.UserInterface.Style.IColor InfoImageColorClosed { get; set; } = CommonColor.ClosableListItemInfoImageClosed;
        public Core.Contracts.UserInterface.Style.IColor InfoImageColorOpened { get; set; } = CommonColor.ClosableListItemInfoImageOpened;
    }
}
