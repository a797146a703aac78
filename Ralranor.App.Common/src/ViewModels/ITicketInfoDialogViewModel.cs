namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Ticket info dialog of a wallet ticket, with an invoice row when the ticket has one.
    /// </summary>
    public interface ITicketInfoDialogViewModel : ITicketInfoDialogBaseViewModel
    {
    }
}
