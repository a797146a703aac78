using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Wallet;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Exports tickets to Apple or Google wallet.
    /// </summary>
    public interface ITicketExportToWalletHelper
    {
        /// <summary>
        /// Returns whether the export of the ticket succeeded.
        /// </summary>
        Task<bool> ExportToWallet(TicketItemModel ticketItem, TicketExportToWalletMode mode);
        /// <summary>
        /// Refreshes the export state of every ticket in the list.
        /// </summary>
        Task UpdateWalletExportStateForTicketList(List<TicketItemModel> ticketList);
        /// <summary>
        /// Whether the export to the Apple wallet and to the Google wallet is enabled.
        /// </summary>
        Task<(bool isAppleExportEnabled, bool isGoogleExportEnabled)> IsExportToWalletEnabled();
        /// <summary>
        /// Whether this ticket may be exported.
        /// </summary>
        bool IsExportEnabledForTicket(TicketItemModel ticketItem);
    }
}
