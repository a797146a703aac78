/*
 * Defines the text and background colours of a text item, with one shared default instance whose
 * changes reach every user.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class TextItemColorsModel : MenuItemColorsModel
    {
        public static TextItemColorsModel DEFAULT = new TextItemColorsModel();

        public IColor TextColor { get; set; } = CommonColor.TextItemText;

        public TextItemColorsModel()
        {
            BackgroundColor = CommonColor.TextItemBackground;
        }
    }
}
