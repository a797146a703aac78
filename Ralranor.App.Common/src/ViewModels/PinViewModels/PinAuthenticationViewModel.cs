/*
 * Asks for the current PIN and compares it with CurrentPin. A match clears the error, sets
 * AuthenticationResult true and dismisses; a mismatch shows an error and keeps the dialog open.
 * Closing sets AuthenticationResult false and dismisses, so the property holds the outcome after
 * the dialog is gone.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    public class PinAuthenticationViewModel : PinViewModel, IPinAuthenticationViewModel
    {
        public PinAuthenticationViewModel(ICoreApp coreApp) : base(coreApp)
        {
            AuthenticationResult = false;
            Title = GetResString(Text.TICKET_ACQUISITION);
            Header = Text.INSERT_CURRENT_PIN;
            CloseImage = CommonImageRessource.ICON_NAV_BACK;
            PinErrorEnabled = false;
            PinError = null;
            // Run by the inherited Pin setter once the typed PIN reaches PinLength.
            ValidatePinCommand = new AsyncCommand(async () =>
            {
                // CurrentPin must be set before input starts; while it is null, any typed PIN
                // fails.
                if (CurrentPin == Pin)
                {
                    PinErrorEnabled = false;
                    PinError = null;
                    AuthenticationResult = true;
                    await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    PinError = Text.CONFIRM_PIN_ERROR;
                    PinErrorEnabled = true;
                }
            });

            CloseCommand = new AsyncCommand(async () =>
            {
                AuthenticationResult = false;
                await Presenter.DismissDialogAsync(this);
            });
        }

        public bool AuthenticationResult { get; set; }
        public string CurrentPin { get; set; }

    }
}
