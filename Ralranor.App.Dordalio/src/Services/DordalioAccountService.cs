/*
 * Extends the shared account service so that logging out also signs the user out of the journey
 * check-in service when the app's feature flags enable it. The constructor only forwards every
 * dependency to the base class. On logout the journey sign-out is queued on the UI thread first,
 * then the base logout runs.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Services;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Settings;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Common.Utilities;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioAccountService : AccountService
    {
        public DordalioAccountService(ICoreApp coreApp, IKeyValueDatabase keyValueDb, IBundleTicketService bundleTicketService,
            IPaymentHelper paymentHelper, IRecentTicketService recentTicketService, ISettingsHelper settingsHelper, IShoppingCart shoppingCart,
            ITicketStore ticketStore, IWalletService walletService, ILocalUserStorage userStorage, IFeatureFlags featureFlags,
            ITicketingServiceApp ticketingService, IStationCache stationCache, ICommonProductService productService,
            IUserNotificationService userNotificationService, IUserTracker userTracker = null)
            : base(coreApp, keyValueDb, bundleTicketService, paymentHelper, recentTicketService, settingsHelper, shoppingCart, ticketStore,
                walletService, userStorage, featureFlags, ticketingService, stationCache, productService, userNotificationService, userTracker)
        {
        }
        /// <summary>
        /// The journey service sign-out is started but not awaited, so the base logout can finish
        /// before it does.
        /// </summary>
        public override async Task Logout()
        {
            // The pattern match fails when the registered flags are not the Dordalio type, and
            // then only the base logout runs.
            if (CoreApp.GetService<IFeatureFlags>() is DordalioFeatureFlags featureFlags
                && featureFlags.HasCiboNrw)
            {
               // The returned task is discarded, so errors from the queued sign-out do not reach
               // this method's caller.
               CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(async () =>
               {
                   // DoLogout clears the stored journey token first and can wait up to 60 seconds
                   // for the logout event, so awaiting it here would hold up the base logout for
                   // that long.
                   await CoreApp.GetService<DordalioCiboLoginService>()?.DoLogout<string>();
               });
            }
            
            await base.Logout();
        }
    }
}
