/*
 * Extends the shared IMyAppViewModel contract with privacy and account-upgrade commands, a styled
 * privacy menu item, info window header and subtitle strings, and visibility states for the
 * registration and privacy buttons.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface IMyNorraviaViewModel : IMyAppViewModel
    {
        ICommand PrivacyCommand { get; }
        ICommand AccountUpgradeCommand { get; }
        StyledNavigationMenuItem PrivacyButton { get; }
        
        string InfoWindowHeader { get; }
        string InfoWindowSubTitle { get; }
        VisibilityState RegistrationButtonVisibility { get; }
        VisibilityState PrivacyButtonVisibility { get; }

    }
}
