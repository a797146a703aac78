/*
 * Reads and saves pending transaction ids as a list of longs, checks them against wallet items,
 * and reports overall status as a bool plus a message.
 */
using Ralranor.App.Module.TicketingApp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities.Interfaces
{
    public interface IPendingTransactionsHelper
    {
        Task<(bool, string)> CheckPendingTransactionsAsync();
        Task CheckWalletItems(List<WalletItem> walletItems);
        Task<List<long>> GetPendingTransactionsAsync();
        Task<bool> SetPendingTransactionsAsync(List<long> pendingTransactionsList);
    }
}
