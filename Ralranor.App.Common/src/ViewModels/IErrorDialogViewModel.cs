/*
 * Contract for a menu-based error dialog. Setup takes the title, description, a test automation id
 * and the menu items to show, and separate automation ids cover the close, accept, cancel, yes and
 * no buttons.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System.ComponentModel;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Menus;

    public interface IErrorDialogViewModel : IMenuViewModel
    {
        string Description { get; set; }

        /// <summary>
        /// Has a setter, so a caller can swap in its own close behaviour after Setup.
        /// </summary>
        ICommand CloseDialogCommand { get; set; }

        string CloseDialogButtonTestAutomationId { get; }

        string ErrorDialogAcceptButtonAutomationId { get; }

        string ErrorDialogCancelButtonAutomationId { get; }

        string ErrorDialogYesButtonAutomationId { get; }

        string ErrorDialogNoButtonAutomationId { get; }

        void Setup(string title, string description, IUITestAutomationId testAutomationId, ObservableList<MenuItem> menuItemList);
    }
}
