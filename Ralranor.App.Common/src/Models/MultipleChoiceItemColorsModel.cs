/*
 * Defines the text, divider and background colours of a multiple-choice menu item, with a shared
 * default instance.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class MultipleChoiceItemColorsModel : MenuItemColorsModel
    {
        public static MultipleChoiceItemColorsModel DEFAULT = new MultipleChoiceItemColorsModel();

        public IColor TextColor { get; set; } = CommonColor.MultipleChoiceMenuItemTitle;
        public IColor DividerColor { get; set; } = CommonColor.MultipleChoiceMenuItemDivider;

        /// <summary>
        /// Only the base class's background is set here; the text and divider colours come from
        /// their property initializers, which have already run.
        /// </summary>
        public MultipleChoiceItemColorsModel()
        {
            BackgroundColor = CommonColor.MultipleChoiceMenuItemBackground;
        }
    }
}
