/*
 * Contract for an info dialog that Setup fills with a title, text and test automation id, and
 * optionally a vertical position.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;

    public interface IInfoDialogViewModel : IViewModel
    {
        string Text { get; set; }

        int YPosition { get; set; }

        ICommand CloseDialogCommand { get; }

        string CloseDialogButtonTestAutomationId { get; }

        /// <summary>
        /// When no yPosition is passed it is -1, the same int type YPosition exposes.
        /// </summary>
        void Setup(string title, string text, IUITestAutomationId testAutomationId, int yPosition = -1);
    }
}
