/*
 * Defines the label, value and divider colours of a label-value item, with a shared default
 * instance.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class LabelValueColorsModel : MenuItemColorsModel
    {
        /// <summary>
        /// DEFAULT is one shared instance, so changing its properties affects every item that uses
        /// it.
        /// </summary>
        public static LabelValueColorsModel DEFAULT = new LabelValueColorsModel();

        public IColor LabelColor { get; set; } = CommonColor.LabelValueItemLabel;
        public IColor ValueColor { get; set; } = CommonColor.LabelValueItemValue;
        public IColor DividerColor { get; set; } = CommonColor.LabelValueItemDivider;

        public LabelValueColorsModel()
        {
            BackgroundColor = CommonColor.LabelValueItemBackground;
        }
    }
}
