/*
 * A drop-down menu item whose background and text colors are read through a color model, which
 * defaults when none is passed.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledDropDownMenuItem : DropDownMenuItem, IStyledMenuItem<DropDownItemColorsModel>
    {
        public DropDownItemColorsModel Colors { get; set; }

        public StyledDropDownMenuItem(DropDownItemColorsModel colors = null)
        {
            Colors = colors ?? DropDownItemColorsModel.DEFAULT;
        }

        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor TextColor => Colors.TextColor;
    }
}
