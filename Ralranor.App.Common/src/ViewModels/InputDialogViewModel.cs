/*
 * Extends the list selection dialog with Done and Cancel buttons whose colours come from an
 * InputDialogConfig. Without a config, the constructor builds one with the DEFAULT and CANCEL
 * colours. The done action is whatever command the caller assigns to DoneCommand.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class InputDialogViewModel : ListSelectionDialogViewModel, IInputDialogViewModel
    {
        private InputDialogConfig _config;
        public InputDialogViewModel(ICoreApp coreApp, InputDialogConfig? config = null) : base(coreApp)
        {
            // A config that is passed in is used as it is, so any colour it leaves unset stays at
            // its type's default.
            _config = config ?? new InputDialogConfig
            {
                DoneButtonColors = ButtonColorsModel.DEFAULT,
                CancelButtonColors = ButtonColorsModel.CANCEL,
            };
        }

        public ITextResource DoneButtonText => Text.DONE;
        public ITextResource CancelButtonText => Text.CANCEL;

        public ICommand DoneCommand { get; set; }

        public string CloseDialogCommandTestAutomationId => UITestAutomation.CustomAlertActionView.CloseButton;
        public string DoneCommandTestAutomationId => UITestAutomation.CustomAlertActionView.DoneButton;

        public ButtonColorsModel DoneButtonColors => _config.DoneButtonColors;
        public ButtonColorsModel CancelButtonColors => _config.CancelButtonColors;

    }

    /// <summary>
    /// Holds the two button colour sets that InputDialogViewModel reads.
    /// </summary>
    public class InputDialogConfig
    {
        public ButtonColorsModel DoneButtonColors { set; get; }
        
        public ButtonColorsModel CancelButtonColors { set; get; }
    }
}
