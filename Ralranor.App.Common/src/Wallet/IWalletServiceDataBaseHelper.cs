/*
 * Declares database access for the wallet: expired items per user, the last known order number as
 * a nullable long, acknowledged ticket downloads and wallet items. The set and insert methods
 * return Task of bool, while adding expired items and clearing return a plain Task. The valid item
 * query is the only synchronous member.
 */
using Ralranor.App.Module.TicketingApp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Wallet
{
    public interface IWalletServiceDataBaseHelper
    {
        Task<List<WalletItem>> GetExpiredItemsAsync(string user);

        Task<long?> GetLastKnownOrderNumberFromDbAsync();

        Task<List<TicketDownload>> GetAlreadyAcknowledgedTicketsAsync();

        Task AddExpiredItemsToDbAsync(IEnumerable<WalletItem> newExpiredTickets);

        Task<bool> SetLastKnownOrderNumberToDbAsync(long? lastKnownOrderNumber);

        Task<bool> InsertWalletItemsToDbAsync(IEnumerable<WalletItem> items);

        Task<bool> InsertAcknowledgedTicketsToDbAsync(List<TicketDownload> acknowledgedTickets);

        Task ClearAllWalletDbEntrys();

        List<WalletItem> GetValidWalletItemsFromDb(
            string user,
            Module.VasWebApi.Contracts.TargetSystem targetSystem);
    }
}
