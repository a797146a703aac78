/*
 * Asks for a password in a dialog and reports the result through Password and IsCancelled, which
 * the caller reads after dismissal. The reset button stores non-blank text, clears IsCancelled and
 * closes the dialog. The back button closes it and leaves IsCancelled true and Password null.
 */
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Storage;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class BaseResetPinViewModel : MenuViewModel, IBaseResetPinViewModel
    {
        public BaseResetPinViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // Starts as cancelled, so any dismissal other than through the reset button counts as
            // a cancel.
            IsCancelled = true;
            Password = null;
            var resetButtonCommand = new AsyncCommand(async () =>
            {
                // Blank or whitespace-only text is ignored even if the button is pressed.
                if (!string.IsNullOrWhiteSpace(PasswordTextItem.Text))
                {
                    Password = PasswordTextItem.Text;
                    IsCancelled = false;
                    await Presenter.DismissDialogAsync(this);
                }
            });


            var menuItemCreator = CoreApp.GetService<IMenuItemCreator>();

            PasswordTextItem = menuItemCreator.PasswordTextInputItem(string.Empty, (newText) => { }, null);
            ResetButton = new StyledButtonMenuItem(coreApp, ButtonColorsModel.DEFAULT, null)
            {
                ButtonCommand = resetButtonCommand,
            };

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // Keeps the reset button enabled only while the text is not blank.
            PasswordTextItem.TextChanged += (s, e) =>
            {
                var isEnabled = !string.IsNullOrWhiteSpace(PasswordTextItem.Text);
                ResetButton.IsEnabled = isEnabled;
            };
        }

        protected TextInputItem PasswordTextItem { get; }
        protected StyledButtonMenuItem ResetButton { get; }
        public string Password { get; set; }
        public bool IsCancelled { get; set; }
    }
}
