/*
 * Extends the list selection dialog with a Done command, plus texts, colours and automation ids
 * for the Done and Cancel buttons.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.Models;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.Api.Core.Contracts;

    public interface IInputDialogViewModel : IListSelectionDialogViewModel
    {
        /// <summary>
        /// Settable like the base's SelectItemCommand, so whoever creates the dialog decides what
        /// Done does.
        /// </summary>
        ICommand DoneCommand { get; set; }

        ITextResource DoneButtonText { get; }

        ITextResource CancelButtonText { get; }

        string CloseDialogCommandTestAutomationId { get; }

        string DoneCommandTestAutomationId { get; }

        ButtonColorsModel DoneButtonColors { get; }

        ButtonColorsModel CancelButtonColors { get; }
    }
}
