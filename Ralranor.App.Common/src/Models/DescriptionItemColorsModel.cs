/*
 * Color set for a menu item with a title and a subtitle, built on MenuItemColorsModel with a theme
 * background and theme defaults.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class DescriptionItemColorsModel : MenuItemColorsModel
    {
        public DescriptionItemColorsModel()
        {
            // Overrides the inherited background with the description-item theme color.
            BackgroundColor = CommonColor.DescriptionMenuItemBackground;
        }

        /// <summary>
        /// Shared instance; changes to its properties reach every reader.
        /// </summary>
        public static DescriptionItemColorsModel DEFAULT = new DescriptionItemColorsModel();

        public Core.Contracts.UserInterface.Style.IColor TitleColor { get; set; } =
            CommonColor.DescriptionMenuItemTitle;

        public Core.Contracts.UserInterface.Style.IColor SubtitleColor { get; set; } =
            CommonColor.DescriptionMenuItemSubtitle;
    }
}
