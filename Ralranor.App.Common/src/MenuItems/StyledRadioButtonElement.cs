using Ralranor.App.Common.Models;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// Attaches a radio button color model to a radio button element. A null argument is replaced
    /// by the default element colors.
    /// </summary>
    public class StyledRadioButtonElement : RadioButtonElement, IStyledMenuItem<RadioButtonElementColorsModel>
    {
        public RadioButtonElementColorsModel Colors { get; set; }

        public StyledRadioButtonElement(RadioButtonElementColorsModel colors = null)
        {
            Colors = colors ?? RadioButtonElementColorsModel.DEFAULT;
        }
    }
}
