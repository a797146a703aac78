/*
 * Gives navigation entries their own type; apart from that it behaves exactly like the styled
 * button item.
 */
using Ralranor.App.Common.Models;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledNavigationMenuItem : StyledSimpleButtonMenuItem
    {
        public StyledNavigationMenuItem(ButtonItemColorsModel colors = null) : base(colors)
        {
        }
    }
}
