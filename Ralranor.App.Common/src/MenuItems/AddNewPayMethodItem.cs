/*
 * Exposes five colors from the inherited Colors object as properties of this menu item, so a view
 * bound to the item can read them directly.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.MenuItems
{
    public class AddNewPayMethodItem : StyledSimpleButtonMenuItem
    {
        public AddNewPayMethodItem(ButtonItemColorsModel colors = null) : base(colors) { }
        /// <summary>
        /// Each property reads Colors on every access, so replacing Colors later also changes what
        /// these return.
        /// </summary>
        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor HeaderTextColor => Colors.HeaderTextColor;
        public IColor DetailTextColor => Colors.DetailTextColor;
        public IColor DividerColor => Colors.DividerColor;
        public IColor ElevationColor => Colors.ElevationColor;
    }
}
