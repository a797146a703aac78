/*
 * A menu item whose colour set can be replaced, typed as MenuItemColorsModel or a subclass.
 */
using Ralranor.App.Common.Models;

namespace Ralranor.App.Common.MenuItems
{
    public interface IStyledMenuItem<T> where T : MenuItemColorsModel
    {
        T Colors { get; set; }
    }
}
