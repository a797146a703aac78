/*
 * Contract for the account menu screen. It covers login, register and link-account actions,
 * account details, an upgrade prompt, and styled navigation items such as profile, payment methods
 * and settings. SetMyAppViewState takes a MyAppViewState value, declared beside
 * IMyProfileViewModel, and OnMyAppViewStateChanged is the event for state changes. Login success
 * and logout are async Task methods.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    public interface IMyAppViewModel : IMenuViewModel
    {
        ICommand RegisterCommand { get; }

        ICommand LinkAccountCommand { get; }

        ICommand LoginCommand { get; }

        string AccountName { get; }

        string AccountEmail { get; }

        string LoginButtonLabel { get; }

        string LinkAccountButtonLabel { get; }

        string RegisterButtonLabel { get; }

        string LoginButtonAutomationID { get; }

        string RegisterButtonAutomationID { get; }

        VisibilityState AccountInfoVisibility { get; }

        VisibilityState InfoWindowVisibility { get; }

        /// <summary>
        /// UserVisibility is the only settable property on this interface.
        /// </summary>
        VisibilityState UserVisibility { get; set; }

        string AccountUpgradeTitle { get; }

        string AccountUpgradeDescription { get; }

        string AccountUpgradeButtonLabel { get; }

        VisibilityState AccountUpgradeVisibility { get; }

        VisibilityState LinkAccountButtonVisibility { get; }

        ButtonColorsModel LoginButtonColors { get; }

        ButtonColorsModel LinkAccountButtonColors { get; }

        ButtonColorsModel RegisterButtonColors { get; }

        StyledNavigationMenuItem AboutButton { get; }

        StyledNavigationMenuItem HelpButton { get; }

        StyledNavigationMenuItem LogOutButton { get; }

        StyledNavigationMenuItem MyProfileButton { get; }

        StyledNavigationMenuItem PayMethodsButton { get; }

        StyledNavigationMenuItem RouteMapButton { get; }

        StyledNavigationMenuItem SettingsButton { get; }

        /// <summary>
        /// The active icon, inactive icon and TabText line up with the three arguments of
        /// TabBarItemUpdateEventHandler.
        /// </summary>
        IImage TabIconResourceActive { get; }

        IImage TabIconResourceInactive { get; }

        ITextResource TabText { get; }

        /// <summary>
        /// A plain EventHandler, so listeners get only the sender and EventArgs, not the new state.
        /// </summary>
        event EventHandler OnMyAppViewStateChanged;

        Task LogoutButtonCommand();

        void SetMyAppViewState(MyAppViewState state);

        void UpdateMenuItems();

        Task LoginSuccessful();

        Task Logout();
    }
}
