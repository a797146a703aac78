/*
 * Gives a label-and-value menu item its own color set and exposes those colors to the view one at
 * a time. If no colors are passed, the default set is used. The divider is switched on during
 * construction, so this item shows a divider unless a caller turns it off later.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledLabelValueMenuItem : MenuItem, IStyledMenuItem<LabelValueColorsModel>
    {
        public LabelValueColorsModel Colors { get; set; }

        public StyledLabelValueMenuItem(LabelValueColorsModel colors = null)
        {
            // A null argument falls back to the shared default set, so Colors is not null after
            // construction unless it is set to null later.
            Colors = colors ?? LabelValueColorsModel.DEFAULT;
            ShowDivider = true;
        }

        /// <summary>
        /// Each color getter reads through Colors on every access, so assigning a new Colors model
        /// changes what these getters return.
        /// </summary>
        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor LabelColor
        {
            get
            {
                return Colors.LabelColor;
            }
        }

        public IColor ValueColor
        {
            get
            {
                return Colors.ValueColor;
            }
        }

        public IColor DividerColor
        {
            get
            {
                return Colors.DividerColor;
            }
        }
    }
}
