/*
 * Color set for button-style menu items, built on MenuItemColorsModel with a theme background and
 * settable colors for header, detail, divider, elevation and images. Every value defaults to a
 * CommonColor entry.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class ButtonItemColorsModel : MenuItemColorsModel
    {
        public ButtonItemColorsModel()
        {
            // Overrides the inherited BackgroundColor, so this type differs from the base menu
            // item colors.
            BackgroundColor = CommonColor.ButtonItemBackground;

        }

        /// <summary>
        /// One shared instance: setting a property on DEFAULT changes it for every reader of
        /// DEFAULT.
        /// </summary>
        public static ButtonItemColorsModel DEFAULT = new ButtonItemColorsModel();

        public Core.Contracts.UserInterface.Style.IColor HeaderTextColor { get; set; } =
            CommonColor.ButtonItemHeader;

        public Core.Contracts.UserInterface.Style.IColor DetailTextColor { get; set; } =
            CommonColor.ButtonItemDetail;

        public Core.Contracts.UserInterface.Style.IColor DividerColor { get; set; } = CommonColor.ButtonItemDivider;
        public Core.Contracts.UserInterface.Style.IColor ElevationColor { get; set; } = CommonColor.ButtonItemElevation;
        /// <summary>
        /// The title image reuses the header text color and the nav image reuses the detail text
        /// color, so changing either of those theme entries changes both.
        /// </summary>
        public Core.Contracts.UserInterface.Style.IColor TitleImageColor { get; set; } = CommonColor.ButtonItemHeader;
        public Core.Contracts.UserInterface.Style.IColor NavImageColor { get; set; } = CommonColor.ButtonItemDetail;
    }
}
