/*
 * Adds a color model to a linking text item and exposes its background and text colors to the
 * view. If no colors are given, the default text colors are used.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledLinkingTextMenuItem : LinkingTextItem, IStyledMenuItem<TextItemColorsModel>
    {
        public TextItemColorsModel Colors { get; set; }

        public StyledLinkingTextMenuItem(TextItemColorsModel colors = null)
        {
            Colors = colors ?? TextItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// Both getters read from Colors on every call, so replacing the model later changes their
        /// results.
        /// </summary>
        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor TextColor
        {
            get
            {
                return Colors.TextColor;
            }
        }
    }
}
