/*
 * Extends the grouped wallet view model without changing its behaviour. The constructor passes
 * every dependency through to the base unchanged. The class only adds three read-only properties
 * that the navigation bar binds to: the brand logo, its colour and the favourites star. Each
 * property returns a fixed resource and raises no change notification, so a binding reads it once.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.TicketingApp.ProductService;

namespace Ralranor.App.Dordalio.ViewModels
{
    /// <summary>
    /// The active-ticket tab of the Dordalio wallet: the grouped wallet with the brand's logo and
    /// favourites star, which the full wallet shows in its shared navigation bar.
    /// </summary>
    public class DordalioWalletViewModel : GroupedWalletViewModel
    {
        /// <summary>
        /// Takes exactly the base class's dependencies, in the same order, and adds no state of its
        /// own.
        /// </summary>
        public DordalioWalletViewModel(ICoreApp coreApp, TabViewModelConfig config,
            ITicketItemHelper ticketItemHelper, ITimeService timeService,
            IConnectivityChecker connectivityChecker, IBundleTicketService bundleTicketService, IPendingTransactionsHelper pendingTransactionsHelper,
            IFeatureFlags featureFlags, ITicketingServiceApp ticketingServiceApp, IKeyValueDatabase keyValueDatabase,
            IVasWebApi vasWebApi, ITicketExportToWalletHelper ticketExportToWalletHelper, IBundleTicketStore bundleTicketStore, IWalletService walletService,
            EntitlementContainerConfig entitlementContainerConfig, IFavouriteTicketsService favouriteTicketsService)
            : base(coreApp, config, ticketItemHelper, timeService, connectivityChecker, bundleTicketService, pendingTransactionsHelper,
                featureFlags, ticketingServiceApp, keyValueDatabase, vasWebApi, ticketExportToWalletHelper, bundleTicketStore, walletService,
                entitlementContainerConfig, favouriteTicketsService)
        {
        }

        /// <summary>
        /// Always returns the same static image resource.
        /// </summary>
        public IImage DordalioLogo => DordalioImageRessource.ICON_NAVBAR_MYWTA;

        /// <summary>
        /// Uses the shared navigation-bar content colour rather than a colour specific to this
        /// brand.
        /// </summary>
        public IColor LogoColor => CommonColor.NavigationbarContent;

        /// <summary>
        /// The same fixed star image whatever the ticket state, since nothing here switches it.
        /// </summary>
        public IImage FavoriteImage => DordalioImageRessource.ICON_STAR_DEFAULT;
    }
}
