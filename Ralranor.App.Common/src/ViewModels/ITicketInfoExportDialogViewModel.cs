/*
 * Adds a settable do-not-show-again flag to the ticket info dialog base contract.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;

    public interface ITicketInfoExportDialogViewModel : ITicketInfoDialogBaseViewModel
    {
        bool DoNotShowAgain { get; set; }
    }
}
