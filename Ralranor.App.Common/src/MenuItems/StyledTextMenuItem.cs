/*
 * Adds a color model to a text item and passes its background and text colors to the view. It also
 * has a flag for HTML content. If no colors are given, the default text colors are used.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledTextMenuItem : TextItem, IStyledMenuItem<TextItemColorsModel>
    {                
        public TextItemColorsModel Colors { get; set; }

        /// <summary>
        /// HasHtmlContent is a plain auto-property, not stored through Get/Set, and it defaults to
        /// false.
        /// </summary>
        public bool HasHtmlContent { get; set; }

        public StyledTextMenuItem(TextItemColorsModel colors = null)
        {
            Colors = colors ?? TextItemColorsModel.DEFAULT;
        }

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
