/*
 * A menu item that carries a nested sequence of menu items and a background color, both set after
 * construction.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Models.List;
using Ralranor.App.Core.Contracts.UserInterface.Style;

using Ralranor.App.Core.Menus;
using System.Collections.Generic;

namespace Ralranor.App.Common.MenuItems
{
    public class LabelValueListMenuItem : MenuItem, IListModelItemProvider
    {
        public LabelValueListMenuItem() { }
        /// <summary>
        /// Stays null until assigned, so readers must handle null.
        /// </summary>
        public IEnumerable<MenuItem> Items { get; set; } = null;
        public IColor BackgroundColor { get; set; }
    }
}
