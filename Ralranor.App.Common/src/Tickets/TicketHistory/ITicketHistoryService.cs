using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Common.Tickets.TicketHistory
{
    /// <summary>
    /// Has the responsibility to collect all ticket history items via the internal DatabaseAdapter or a permanent but configurable servie.
    /// </summary>
    public interface ITicketHistoryService
    {
        /// <summary>
        /// Gets or sets <see cref="ITicketHistoryUpdater">TicketHistoryUpdater</see>.
        /// </summary>
        ITicketHistoryUpdater TicketHistoryUpdater { get; set; }

        /// <summary>
        /// Updates history shown in the HistoryPage and return UpdateTicketsResult.
        /// </summary>
        /// <param name="cancellationToken">Allows to cancel the update, but still displays cached items.</param>
        /// <returns>Returns <see cref="UpdateTicketsResult">UpdateTicketsResult</see>.</returns>
        Task<UpdateTicketsResult> UpdateHistory(CancellationToken cancellationToken);

        /// <summary>
        /// Returns the list of all ticket history items.
        /// </summary>
        Task<List<WalletItem>> GetTicketHistoryItems();
    }
}
