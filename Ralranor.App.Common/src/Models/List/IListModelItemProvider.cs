/*
 * Supplies a list's menu items and its background colour; both are read-only to consumers.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.Models.List
{
    public interface IListModelItemProvider
    {
        IEnumerable<MenuItem> Items { get; }

        IColor BackgroundColor { get; }
    }
}
