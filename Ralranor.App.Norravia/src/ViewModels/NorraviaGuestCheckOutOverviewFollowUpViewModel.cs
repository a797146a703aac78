/*
 * Shows a three-item menu dialog that asks whether the guest already has an account: a text line,
 * a login button and a new-account button. Each button command writes the answer into
 * AccountExists before its awaited presenter call. The login path opens a login dialog over this
 * one and leaves this one open. The new-account path closes this dialog.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using System.Collections.Generic;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaGuestCheckOutOverviewFollowUpViewModel : MenuViewModel, INorraviaGuestCheckOutOverviewFollowUpViewModel
    {

        /// <inheritdoc/>
        public bool AccountExists { get; set; }

        public NorraviaGuestCheckOutOverviewFollowUpViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            Title = "View in Arbeit";

            var menuItems = new List<MenuItem>();

            StyledTextMenuItem text = new StyledTextMenuItem
            {
                Text = "Account existiert oder neuen erstellen?"
            };

            // AccountExists is set before the login view model is fetched and shown, so it already
            // reads true while the login dialog is on screen. Setup is called before presenting,
            // so the login view model is prepared before it appears.
            AsyncCommand loginCommand = new AsyncCommand(async () =>
            {
                this.AccountExists = true;
                var viewModel = CoreApp.GetService<INorraviaGuestCheckOutLoginViewModel>();
                viewModel.Setup("user@example.com");
                await Presenter.PresentDialogAsync(viewModel).ConfigureAwait(true);
            });

            StyledButtonMenuItem loginButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "LoginButtonTestAutomationId",
                Title = "Login existiert",
                ButtonCommand = loginCommand

            };

            AsyncCommand registerCommand = new AsyncCommand(async () =>
            {
                // False is stored before DismissDialogAsync, so the answer is already in place
                // when the presenter closes this dialog.
                this.AccountExists = false;
                await Presenter.DismissDialogAsync(this).ConfigureAwait(true);
            });

            StyledButtonMenuItem registerButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "NewAccountButtonTestAutomationId",
                Title = "Login existiert nicht",
                ButtonCommand = registerCommand,
            };

            // The order in which items are added is the order they are listed in the menu.
            menuItems.Add(text);
            menuItems.Add(loginButton);
            menuItems.Add(registerButton);


            MenuItems = new InMemoryDataSource<MenuItem>(menuItems);

        }

    }
}
