/*
 * Lets a view model raise an event that hands its tab bar item new active and inactive icons and a
 * title.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public delegate void TabBarItemUpdateEventHandler(IImage imageActive, IImage imageInactive, string title);

    public interface ITabBarItemUpdate
    {
        event TabBarItemUpdateEventHandler UpdateTabBarItem;
    }
}
