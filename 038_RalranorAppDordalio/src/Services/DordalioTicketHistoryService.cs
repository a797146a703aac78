using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System.Runtime;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioTicketHistoryService : TicketHistoryService
    {
        public DordalioTicketHistoryService()
        {
            // Swaps in the validator that fills missing purchase dates for the "NRWE" variant.
            _walletItemValidator = new DordalioWalletItemValidator();
        }

        /// <summary>
        /// Only the "NRWE" variant counts as a purchase ticket; all others are undefined.
        /// </summary>
        protected override WalletItemType GetWalletItemType(CommonLayoutData layoutData)
        {
            if (layoutData.Pv == "NRWE")
            {
                return WalletItemType.PurchaseTicket;
            }

            return WalletItemType.Undefined;
        }

    }
}
