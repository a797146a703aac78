/*
 * Contract for a ticket store that says whether it is updating and offers async refresh, change
 * notification, ticket jump and notification update.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface ITicketStore
    {
        bool Updating { get; }
        Task NotifyChangeTicketStoreAsync();
        /// <summary>
        /// isNewPurchase defaults to false when a caller leaves it out.
        /// </summary>
        Task JumpToTicket(string ticketId, bool isNewPurchase = false);
        Task RefreshTicketStoreAsync();
        Task UpdateUserNotificationsAsync();
    }
}
