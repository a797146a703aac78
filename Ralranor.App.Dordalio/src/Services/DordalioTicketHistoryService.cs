/*
 * Supplies ticket history for the app by reusing the base history service almost unchanged. The
 * constructor forwards its dependencies to the base, passing null for one base parameter, and then
 * replaces the wallet item validator. The only other change is the override that maps layout data
 * to a wallet item type.
 */
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System.Runtime;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Common.Wallet.Helper;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioTicketHistoryService : TicketHistoryService
    {
        /// <summary>
        /// Passes null for the base's seventh parameter, which this constructor takes no argument
        /// for.
        /// </summary>
        public DordalioTicketHistoryService(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp, IVasWebApi vasWebApi, ITimeService timeService,
            IPendingTransactionsHelper pendingTransactionsHelper, IProductService productService,
            IWalletServiceDataBaseHelper walletServiceDataBaseHelper, TicketHistoryServiceConfig ticketHistoryServiceConfig = null)
            : base(coreApp, ticketingServiceApp, vasWebApi, timeService, pendingTransactionsHelper, productService, null,
                walletServiceDataBaseHelper, ticketHistoryServiceConfig)
        {
            // Swaps in the validator that fills missing purchase dates for the "NRWE" variant.
            _walletItemValidator = new DordalioWalletItemValidator();
        }

        /// <summary>
        /// Only the "NRWE" variant counts as a purchase ticket; all others are undefined.
        /// </summary>
        protected override WalletItemType GetWalletItemType(CommonLayoutData layoutData)
        {
            // Exact, case-sensitive comparison, so "nrwe" or a null Pv gives DEFAULT.
            if (layoutData.Pv == "NRWE")
            {
                return WalletItemType.CIBO;
            }

            return WalletItemType.DEFAULT;
        }

    }
}
