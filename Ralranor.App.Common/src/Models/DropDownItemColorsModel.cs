/*
 * Color set for drop-down items: a theme background plus a text color, on top of
 * MenuItemColorsModel.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class DropDownItemColorsModel : MenuItemColorsModel
    {
        public DropDownItemColorsModel()
        {
            // Replaces the inherited BackgroundColor with the drop-down theme color.
            BackgroundColor = CommonColor.DropDownItemBackground;

        }

        public static DropDownItemColorsModel DEFAULT = new DropDownItemColorsModel();

        public Core.Contracts.UserInterface.Style.IColor TextColor { get; set; } =
            CommonColor.DropDownItemText;
    }
}
