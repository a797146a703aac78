/*
 * Adapts the shared wallet screen for this app. It passes every dependency unchanged to
 * WalletViewModel and overrides only the registration button visibility, the login label and the
 * bundle ticket button colors. The SSO2 switch is read once from the feature flags in the
 * constructor and drives both the registration and login changes.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using TicketingText = Ralranor.App.Module.Ticketing.Text;
using TabViewModel = Ralranor.App.Common.ViewModels.TabViewModel;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaWalletViewModel : WalletViewModel, INorraviaWalletViewModel
    {
        private readonly bool _isSSO2;

        public NorraviaWalletViewModel(ICoreApp coreApp,
            TabViewModel.TabViewModelConfig config,
            ITicketItemHelper ticketItemHelper,
            ITimeService timeService,
            IConnectivityChecker connectivityChecker,
            IBundleTicketService bundleTicketService,
            IPendingTransactionsHelper pendingTransactionsHelper,
            IFeatureFlags featureFlags,
            ITicketingServiceApp ticketingServiceApp,
            IKeyValueDatabase keyValueDatabase,
            IVasWebApi vasWebApi,
            ITicketExportToWalletHelper ticketExportToWalletHelper,
            IBundleTicketStore bundleTicketStore,
            IWalletService walletService)
            : base(coreApp, config, ticketItemHelper, timeService, connectivityChecker, bundleTicketService, pendingTransactionsHelper, featureFlags, ticketingServiceApp, keyValueDatabase, vasWebApi, ticketExportToWalletHelper, bundleTicketStore, walletService)
        {
            // The as-cast yields null for any other IFeatureFlags implementation, so _isSSO2 is
            // then false and the standard login and registration behavior stays.
            var norraviaFeatureFlags = featureFlags as NorraviaFeatureFlags;
            _isSSO2 = norraviaFeatureFlags != null && norraviaFeatureFlags.UseSSO2;
        }

        /// <summary>
        /// With SSO2 the registration button is Gone, and the login label below reads as a combined
        /// login-or-register action instead.
        /// </summary>
        public VisibilityState RegistrationButtonVisibility => _isSSO2 ? VisibilityState.Gone : VisibilityState.Visible;

        public override string LoginButtonLabel => _isSSO2 ? GetResString(NorraviaText.LOGIN_OR_REGISTER) : GetResString(TicketingText.LOGIN);

        /// <summary>
        /// Ignores the colors passed in and always builds the bundle ticket button with CANCEL
        /// colors.
        /// </summary>
        protected override StyledButtonMenuItem CreateBundleTicketButton(ButtonColorsModel colors)
        {
            return base.CreateBundleTicketButton(ButtonColorsModel.CANCEL);
        }
    }
}
