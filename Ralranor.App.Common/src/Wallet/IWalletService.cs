/*
 * Declares wallet operations: an asynchronous update whose full flag defaults to false, a
 * synchronous read of stored items, clearing the wallet, and adding items from orders.
 */
using Ralranor.App.Common.Tickets;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Wallet
{
    public interface IWalletService
    {
        Task<UpdateTicketsResult> UpdateWalletAsync(bool fullUpdate = false);

        List<WalletItem> GetWalletDbItems();

        Task ClearWalletAsync();

        Task AddToWalletAsync(IEnumerable<Order> orders);
    }
}
