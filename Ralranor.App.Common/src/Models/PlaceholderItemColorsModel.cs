/*
 * Gives placeholder items only a background colour, set by the constructor, with a shared default
 * instance.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class PlaceholderItemColorsModel : MenuItemColorsModel
    {
        public static PlaceholderItemColorsModel DEFAULT = new PlaceholderItemColorsModel();

        public PlaceholderItemColorsModel()
        {
            BackgroundColor = CommonColor.PlaceholderBackground;
        }
    }
}
