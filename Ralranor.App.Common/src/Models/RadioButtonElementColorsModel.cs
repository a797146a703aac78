/*
 * Defines the colours of a single radio button element: its text, its frame, and its circle in
 * plain and checked form, over the inherited background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class RadioButtonElementColorsModel : MenuItemColorsModel
    {
        /// <summary>
        /// Shared default instance; changing its properties changes them for every user of DEFAULT.
        /// </summary>
        public static RadioButtonElementColorsModel DEFAULT = new RadioButtonElementColorsModel();

        public IColor TextColor { get; set; } = CommonColor.RadioButtonText;
        public IColor FrameColor { get; set; } = CommonColor.RadioButtonFrame;
        public IColor CircleColor { get; set; } = CommonColor.RadioButtonCircle;
        public IColor CircleCheckedColor { get; set; } = CommonColor.RadioButtonCircleChecked;

        public RadioButtonElementColorsModel()
        {
            BackgroundColor = CommonColor.RadioButtonBackground;
        }
    }
}
