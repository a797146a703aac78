/*
 * Defines the colours of a stepper item: description text, current value text, and the foreground
 * and background of its icons, over the inherited item background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class StepperColorsModel : MenuItemColorsModel
    {
        public static StepperColorsModel DEFAULT = new StepperColorsModel();

        public IColor DescriptionTextColor { get; set; } = CommonColor.StepperItemDescription;
        public IColor CurrentValueTextColor { get; set; } = CommonColor.StepperCurrentValueText;
        public IColor IconsForegroundColor { get; set; } = CommonColor.StepperIconsForeground;
        /// <summary>
        /// Background of the icons only, apart from BackgroundColor, which the constructor sets for
        /// the whole item.
        /// </summary>
        public IColor IconsBackgroundColor { get; set; } = CommonColor.StepperIconsBackground;

        public StepperColorsModel()
        {
            BackgroundColor = CommonColor.StepperItemBackground;
        }
    }
}
