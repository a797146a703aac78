/*
 * Adds no members to IMenuViewModel; it only gives the brand's app clip upgrade view model its own
 * type.
 */
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaAppClipUpgradeViewModel : IMenuViewModel
    {
    }
}
