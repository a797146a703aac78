/*
 * Immutable set of three colors for a button, where the border color falls back to the background
 * color when none is given.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class ButtonColors
    {
        public ButtonColors(IColor backgroundColor, IColor contentColor, IColor borderColor = null)
        {
            // With no border color, the border takes the background color, so it does not stand
            // out from the fill.
            BorderColor = borderColor ?? backgroundColor;
            BackgroundColor = backgroundColor;
            ContentColor = contentColor;
        }

        public IColor BorderColor { get; }
        public IColor BackgroundColor { get; }
        public IColor ContentColor { get; }
    }
}
