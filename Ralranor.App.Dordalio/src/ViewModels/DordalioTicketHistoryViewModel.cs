using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Common.Tickets.TicketHistory;

namespace Ralranor.App.Dordalio.ViewModels
{
    /// <summary>
    /// The ticket-history tab of the Dordalio wallet; a selected ticket opens the registered
    /// single-ticket history screen, the brand's with the check-in rows.
    /// </summary>
    public class DordalioTicketHistoryViewModel : TicketHistoryViewModel
    {
        public DordalioTicketHistoryViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp, ITicketHistoryUpdater ticketHistoryUpdater)
            : base(coreApp, ticketingServiceApp, ticketHistoryUpdater)
        {
        }
    }
}
