/*
 * Adds a color model to a radio button item, with the default used when none is given, and a flag
 * that says whether to show the subtitle.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledRadioButtonMenuItem : RadioButtonMenuItem, IStyledMenuItem<RadioButtonItemColorsModel>
    {
        public RadioButtonItemColorsModel Colors { get; set; }

        public StyledRadioButtonMenuItem(RadioButtonItemColorsModel colors = null)
        {
            Colors = colors ?? RadioButtonItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// The flag is true for any subtitle that is not null or empty. A subtitle made only of
        /// spaces still counts as visible.
        /// </summary>
        public bool IsSubTitleVisible
        {
            get
            {
                return !string.IsNullOrEmpty(SubTitle);
            }
        }
    }
}
