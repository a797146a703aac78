/*
 * Defines the colours of a list selection item: its title, hint and help image, plus the
 * background and border of its drop-down, over the inherited item background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class ListSelectionItemColorsModel : MenuItemColorsModel
    {
        public static ListSelectionItemColorsModel DEFAULT = new ListSelectionItemColorsModel();

        public IColor TitleColor { get; set; } = CommonColor.ListSelectionItemTitle;
        public IColor HintColor { get; set; } = CommonColor.ListSelectionItemHint;
        public IColor HelpImageColor { get; set; } = CommonColor.ListSelectionItemHelpImage;
        /// <summary>
        /// The drop-down has its own background, kept apart from BackgroundColor, which the
        /// constructor sets for the item itself.
        /// </summary>
        public IColor DropDownBackgroundColor { get; set; } = CommonColor.ListSelectionItemDropDownBackground;
        public IColor DropDownBorderColor { get; set; } = CommonColor.ListSelectionItemDropDownBorder;

        public ListSelectionItemColorsModel()
        {
            BackgroundColor = CommonColor.ListSelectionItemBackground;
        }
    }
}
