/*
 * Clears and reloads per-user app state around sign-in and sign-out. LoginSuccessful wipes stored
 * pay methods and the shopping cart, and starts a wallet clear. Logout signs out of the ticketing
 * service first. It then clears bundle tickets, recent tickets, local-only user data, the wallet,
 * pay methods and settings, and reloads products, notifications and the ticket store. LoginUpdates
 * reloads pay methods, notifications, the ticket shop, the ticket store and the station cache.
 * Most collaborators are null-checked, but _ticketingService, _settingsHelper, _stationCache and
 * _featureFlags are used without checks, so they must be supplied.
 */
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Services
{

    /// <inheritdoc />
    public class AccountService : IAccountService
    {
        #region Fields

        private IKeyValueDatabase _keyValueDb;
        private IBundleTicketService _bundleTicketService = null;
        private IPaymentHelper _paymentHelper = null;
        private IRecentTicketService _recentTicketService = null;
        private ISettingsHelper _settingsHelper;
        private IShoppingCart _shoppingCart = null;
        private ITicketStore _ticketStore;
        private IUserTracker _userTracker = null;
        private ILocalUserStorage _userStorage = null;
        private IFeatureFlags _featureFlags;
        private ITicketingServiceApp _ticketingService;
        private IStationCache _stationCache;
        private ICommonProductService _productService;
        private IUserNotificationService _userNotificationService;

        private IWalletService _walletService = null;

        /// <summary>
        /// Supplies AppLog, which is handed to DoNotWait for the unawaited calls, and resolves
        /// IConfiguration in UserNameLastLogin.
        /// </summary>
        protected ICoreApp CoreApp { get; }
        #endregion Fields

        #region Constructors

        /// <inheritdoc />
        public AccountService(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDb,
            IBundleTicketService bundleTicketService,
            IPaymentHelper paymentHelper,
            IRecentTicketService recentTicketService,
            ISettingsHelper settingsHelper,
            IShoppingCart shoppingCart,
            ITicketStore ticketStore,
            IWalletService walletService,
            ILocalUserStorage userStorage,
            IFeatureFlags featureFlags,
            ITicketingServiceApp ticketingService,
            IStationCache stationCache,
            ICommonProductService productService,
            IUserNotificationService userNotificationService,
            IUserTracker userTracker = null)
        {
            CoreApp = coreApp;
            _keyValueDb = keyValueDb;
            _bundleTicketService = bundleTicketService;
            _paymentHelper = paymentHelper;
            _recentTicketService = recentTicketService;
            _settingsHelper = settingsHelper;
            _shoppingCart = shoppingCart;
            _ticketStore = ticketStore;
            _walletService = walletService;
            // The tracker is optional (it defaults to null) and is only reached through a
            // null-conditional call in Logout.
            _userTracker = userTracker;
            _userStorage = userStorage;
            _featureFlags = featureFlags;
            _ticketingService = ticketingService;
            _stationCache = stationCache;
            _productService = productService;
            _userNotificationService = userNotificationService;
        }

        #endregion Constructors

        #region Methods

        /// <inheritdoc />
        public async Task LoginSuccessful()
        {
            // The preferred pay method is deleted before all pay methods are deleted, both for the
            // same helper instance.
            if (_paymentHelper != null)
            {
                await _paymentHelper.DeleteCurrentPreferredPayMethodAsync();
                await _paymentHelper.DeleteAllPayMethodsAsync();
            }

            _shoppingCart?.RemoveAllItems();
            // The wallet clear is started but not awaited, so LoginSuccessful can finish before
            // the wallet is empty; CoreApp.AppLog is passed to DoNotWait.
            _walletService?.ClearWalletAsync().DoNotWait(CoreApp.AppLog);
        }

        /// <inheritdoc />
        public virtual async Task Logout()
        {
            // Runs before any local cleanup and has no null check, so a missing ticketing service
            // throws before anything is cleared.
            await _ticketingService.Logout();

            if (_bundleTicketService != null)
                await _bundleTicketService.ClearBundleTicketsAsync();

            if (_recentTicketService != null)
                await _recentTicketService.ClearRecentTicketsAsync();

            if (_productService != null)
                await _productService.LoadFilteredProductsFromWebApi();

            if (_userNotificationService != null)
                await _userNotificationService.UpdateShownUserNotifications();

            if (_userStorage != null)
                await _userStorage.SetLocalOnlyUserDataAsync(new LocalOnlyUserData());

            // A missing wallet service falls back to an already-completed task; unlike in
            // LoginSuccessful, the clear is awaited here.
            await (_walletService?.ClearWalletAsync() ?? Task.CompletedTask);

            if (_ticketStore != null)
                await _ticketStore.RefreshTicketStoreAsync();

            if (_paymentHelper != null)
            {
                await _paymentHelper.DeleteCurrentPreferredPayMethodAsync();
                await _paymentHelper.DeleteAllPayMethodsAsync();
            }

            // Called unconditionally, so _settingsHelper must not be null.
            await _settingsHelper.ClearSettings();

            // The tracker gets the email the session still holds after the ticketing logout, or
            // null if the session or its credentials are null.
            if (_featureFlags.HasUserTracker)
                _userTracker?.TrackUser(_ticketingService.Session?.Credentials?.Email).DoNotWait(CoreApp.AppLog);
        }

        /// <inheritdoc />
        public async Task LoginUpdates()
        {
            if (_paymentHelper != null)
            {
                await _paymentHelper.GetPayMethodModelsAsync();
                var favouritePayMethod = await _paymentHelper.GetFavoritePayMethodAsync();

                // When there is no favourite, or it has no WebApiPayMethod, the stored favourite
                // is reset; the cast selects the overload taking a VasWebApiPayMethod.
                if (favouritePayMethod?.WebApiPayMethod == null)
                    await _paymentHelper.SetFavoritePayMethodAsync((VasWebApiPayMethod)null);
            }

            if (_userNotificationService != null)
                await _userNotificationService.UpdateShownUserNotifications();

            if (_productService != null)
                _productService.ReloadTicketShop();

            if (_ticketStore != null)
                await _ticketStore.RefreshTicketStoreAsync();

            await _stationCache.UpdateAsync(false);
        }

        #endregion Methods

        /// <inheritdoc />
        public string UserNameLastLogin
        {
            get
            {
                // The database key comes from configuration, and the property returns null when no
                // entry is stored under it.
                string usernameLoginDbKey =
                    CoreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.UserNameLastLogin);
                var userNameValueLastLoginDb =
                    _keyValueDb.GetValue<SettingDbEntry>(usernameLoginDbKey);

                return userNameValueLastLoginDb?.Value;
            }
        }
    }
}
