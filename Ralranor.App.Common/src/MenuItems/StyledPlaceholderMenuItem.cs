using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledPlaceholderMenuItem : PlaceholderMenuItem, IStyledMenuItem<PlaceholderItemColorsModel>
    {
        public PlaceholderItemColorsModel Colors { get; set; }

        /// <summary>
        /// Sets up a placeholder item from its colors and the app's registered placeholder
        /// configuration. coreApp is dereferenced, so it must not be null.
        /// </summary>
        public StyledPlaceholderMenuItem(ICoreApp coreApp, PlaceholderItemColorsModel colors = null)
        {
            Colors = colors ?? PlaceholderItemColorsModel.DEFAULT;
            // If no PlaceholderConfig service is registered, the null-conditional returns null and
            // the built-in default spacing is used.
            Spacing = coreApp.GetService<PlaceholderConfig>()?.Spacing ?? PlaceholderConfig.SPACING_DEFAULT;
        }
    }
}
