/*
 * Abstract base for login and registration menu screens: it sets the account header, gives default
 * login and register button colors, and holds a LoginFinished callback. Setup configures the back
 * button and the callback after construction, and the back arrow and its dismiss command are
 * installed only when IsBackButtonActive is set to true.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public abstract class LoginRegistrationViewModel : MenuViewModel, ILoginRegistrationViewModel
    {
        private bool _isBackButtonActive;
        public bool IsBackButtonActive
        {
            get => _isBackButtonActive;  
            // Setting false leaves any BackImage and BackCommand installed by an earlier true in
            // place; each true assignment creates a new dismiss command.
            set
            {
                _isBackButtonActive = value;
                if (_isBackButtonActive)
                {
                    BackImage = CommonImageRessource.ICON_NAV_BACK;
                    BackCommand = new AsyncCommand(async () =>
                    {
                        await Presenter.DismissDialogAsync(this);
                    });
                }
            }
        }
        public Func<Task> LoginFinished
        {
            get;
            set;
        }

        public virtual ButtonColorsModel LoginButtonColors => ButtonColorsModel.LOGIN;
        public virtual ButtonColorsModel RegisterButtonColors => ButtonColorsModel.REGISTER;

        public LoginRegistrationViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Header = GetResString(Text.ACCOUNT_HEADER);
        }

        /// <summary>
        /// By default the back button is active and there is no callback; loginFinished is stored
        /// exactly as passed, including null.
        /// </summary>
        public void Setup(bool isBackButtonActive = true, Func<Task> loginFinished = null)
        {
            IsBackButtonActive = isBackButtonActive;
            LoginFinished = loginFinished;
        }

    }
}
