/*
 * Contract shared by dialogs that show one wallet ticket, pairing the ticket and its text with a
 * close command that UI tests can find by id.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.Wallet;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using static Ralranor.App.UITest.Shared.UITestAutomation;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Shared base for dialogs that show details of one wallet ticket.
    /// </summary>
    public interface ITicketInfoDialogBaseViewModel : IViewModel
    {
        TicketItemModel TicketItem { get; set; }

        string Description { get; set; }

        ITextResource BackgroundHint { get; }

        ICommand CloseDialogCommand { get; }

        /// <summary>
        /// Typed with the shared UI test automation Id, so tests can locate the close control.
        /// </summary>
        Id CloseDialogCommandAutomationId { get; }

        IDataSource Items { get; }
    }
}
