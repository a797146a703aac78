/*
 * Adds a color model to a switch item, including the switch tint colors for the on and off states,
 * plus a flag telling the view that the content is HTML. If no colors are passed, the default
 * switch colors are used.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
	public class StyledSwitchMenuItem : SwitchItem, IStyledMenuItem<SwitchColorsModel>
    {
        public SwitchColorsModel Colors { get; set; }

        /// <summary>
        /// This flag is a plain auto-property and is not kept in the Get/Set store that the other
        /// item values use.
        /// </summary>
        public bool HasHtmlContent { get; set; }

		public StyledSwitchMenuItem(SwitchColorsModel colors = null)
        {
            Colors = colors ?? SwitchColorsModel.DEFAULT;
        }

        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor HeaderTextColor
        {
            get
            {
                return Colors.HeaderTextColor;
            }
        }

        public IColor DetailTextColor
        {
            get
            {
                return Colors.DetailTextColor;
            }
        }

        public IColor DividerColor
        {
            get
            {
                return Colors.DividerColor;
            }
        }

        /// <summary>
        /// SwitchTintOnColor is used for the on state. SwitchTintColor below has no "on" qualifier
        /// and is the general tint.
        /// </summary>
        public IColor SwitchTintOnColor
        {
            get
            {
                return Colors.SwitchTintOnColor;
            }
        }

        public IColor SwitchTintColor
        {
            get
            {
                return Colors.SwitchTintColor;
            }
        }
    }
}
