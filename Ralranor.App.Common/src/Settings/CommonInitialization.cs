/*
 * Builds the app's shared dependency-injection setup and start-up behaviour. Initialize starts a
 * station-table migration, marks common icons as tintable, and registers the common services,
 * strategies and view models. It also hooks refresh tasks to app-state changes and makes sure an
 * install id exists. CreateKeyValueDatabase and CreateVasWebApi provide the key-value store and
 * the web API wiring, and PerformAppStartedChecks starts at launch the location, notification,
 * version and time checks that the state-change handlers repeat later. Many registrations are
 * factories or forwarding entries that resolve other services lazily, so one singleton can serve
 * several interfaces and optional services resolve to null when their config is missing. The
 * dialog helpers (permission prompt, one-time clock-mismatch notice, re-login after an
 * unauthorized session) take fresh transient view models from the container, fill them and hand
 * them to the presenter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Services.AuthenticationServices;
using Ralranor.App.Common.Services.Interfaces;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Common.ViewModels.PinViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.TermsUpdate;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Common.WebView;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.TicketingApp.JsonConverter;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.TicketingApp.Strategy;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.UITest.Shared;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using CommonSessionLoader = Ralranor.App.Module.TicketingApp.Strategy.CommonSessionLoader;
using UserStorage = Ralranor.App.Module.TicketingApp.TicketingService.UserStorage;
using BasePinService = Ralranor.App.Common.Services.AuthenticationServices.BasePinService;
using IPinAuthenticationViewModel = Ralranor.App.Common.ViewModels.PinViewModels.IPinAuthenticationViewModel;
using IPinSetupViewModel = Ralranor.App.Common.ViewModels.PinViewModels.IPinSetupViewModel;

namespace Ralranor.App.Common.Settings
{
    /// <summary>
    /// Static helper with no instance state; everything it sets up lives in the service collection,
    /// the key-value database, the lifecycle event or static image resources.
    /// </summary>
    public class CommonInitialization
    {
        /// <summary>
        /// Public timestamp pattern: two-digit day and month, four-digit year, separated by dots,
        /// then a 24-hour clock with seconds.
        /// </summary>
        public const string TimeFormat = "dd.MM.yyyy HH:mm:ss";
        /// <summary>
        /// Key under which the key-value database records that the clock-mismatch notice was shown;
        /// the handler in Initialize checks only whether a value exists, not what it is.
        /// </summary>
        private const string TimeMismatchDbKey = "TimeMismatchKey";

        /// <summary>
        /// Builds and shows the pre-permission dialog for one permission and returns the user's
        /// choice. The four location permissions share one text set and image, and notifications
        /// use another. Services are resolved from the given provider on every call. Each call gets
        /// a fresh IAskPermissionViewModel because SetupViewModels registers it as transient, so
        /// filling its properties never touches an earlier dialog. Any other permission is only
        /// logged and reported as Accepted, so the caller carries on as if the user had agreed. It
        /// is reached only through the PermissionDialogHandler that the factory in Initialize
        /// creates.
        /// </summary>
        private static async Task<PermissionDialogResult> AskForPermission(Permission permission, IServiceProvider serviceProvider)
        {
            IAppContext appContext = serviceProvider.GetService<IAppContext>();
            IPresenter presenter = serviceProvider.GetService<IPresenter>();
            IResourcesCacheService resourcesCache = serviceProvider.GetService<IResourcesCacheService>();
            AskPermissionDialogConfig askPermissionConfig = serviceProvider.GetService<AskPermissionDialogConfig>();

            // One variable serves both cases; it holds whichever dialog view model is being
            // filled.
            IAskPermissionViewModel locationPermissionVm;
            switch (permission)
            {
                case Permission.FineLocation:
                case Permission.Location:
                case Permission.CoarseLocation:
                case Permission.LocationWhenInUse:
                {
                    // Texts are looked up in the resource cache when the dialog opens, so they
                    // reflect whatever resources are loaded at that moment.
                    string title = resourcesCache.GetResString(Text.PERMISSION_LOCATION_TITLE);
                    string header = resourcesCache.GetResString(Text.PERMISSION_LOCATION_HEADER);
                    string description = resourcesCache.GetResString(Text.PERMISSION_LOCATION_DESCRIPTION);
                    string allowText = resourcesCache.GetResString(Text.PERMISSION_LOCATION_ALLOW);

                    locationPermissionVm = serviceProvider.GetService<IAskPermissionViewModel>();
                    // askPermissionConfig is used without a null check; this is sound because the
                    // handler factory in Initialize only wires this method when
                    // AskPermissionDialogConfig resolves to an instance.
                    locationPermissionVm.ImageBytes = askPermissionConfig.AskLocationImage;
                    locationPermissionVm.PermissionType = permission;
                    locationPermissionVm.Title = title;
                    locationPermissionVm.Header = header;
                    locationPermissionVm.Description = description;
                    locationPermissionVm.TestAutomationId = UITestAutomation.AskPermission.LocationPermission;
                    locationPermissionVm.ButtonText = allowText;
                    // Result is read after the presentation task completes and holds whatever the
                    // view model set by then.
                    await presenter.PresentDialogAsync(locationPermissionVm);
                    return locationPermissionVm.Result;
                }
                // Filled exactly like the location dialog, but with the notification texts, image
                // and automation id.
                case Permission.Notifications:
                {
                    string title = resourcesCache.GetResString(Text.PERMISSION_NOTIFICATION_TITLE);
                    string header = resourcesCache.GetResString(Text.PERMISSION_NOTIFICATION_HEADER);
                    string description = resourcesCache.GetResString(Text.PERMISSION_NOTIFICATION_DESCRIPTION);
                    string allowText = resourcesCache.GetResString(Text.PERMISSION_NOTIFICATION_ALLOW);
                    locationPermissionVm = serviceProvider.GetService<IAskPermissionViewModel>();
                    locationPermissionVm.ImageBytes = askPermissionConfig.AskNotificationImage;
                    locationPermissionVm.PermissionType = permission;
                    locationPermissionVm.Title = title;
                    locationPermissionVm.Header = header;
                    locationPermissionVm.Description = description;
                    locationPermissionVm.TestAutomationId = UITestAutomation.AskPermission.NotificationPermission;
                    locationPermissionVm.ButtonText = allowText;
                    await presenter.PresentDialogAsync(locationPermissionVm);
                    return locationPermissionVm.Result;
                }
                default:
                {
                    // Permission types without a dialog are written to the log and reported as
                    // Accepted, so no pre-dialog blocks the request.
                    serviceProvider.GetService<IAppLog>().Info($"AskPermissionDialog für Permission: {permission.ToString()} nicht hinterlegt.");
                    return PermissionDialogResult.Accepted;
                }
            }
        }

        /// <summary>
        /// Registers the common services and view models and wires app-state handlers.
        /// Registrations only record types or factories, and nothing is built until the finished
        /// container resolves it, so the factories below can rely on services registered later in
        /// this method or elsewhere. The passed-in databases, configuration, resource cache and
        /// lifecycle service are used directly here, not through the container. The order is:
        /// migration (not awaited), icon flags, service registrations, lifecycle handlers, install
        /// id, initial resource state and finally the view models.
        /// </summary>
        public static void Initialize(ICoreApp coreApp, IServiceCollection services, IAppLifecycleService appLifecycleService, IConfiguration configuration, IKeyValueDatabase keyValueDatabase, IResourcesCacheService resourcesCacheService, IDatabase database)
        {
            // The migration is started without awaiting and its task goes to DoNotWait with the
            // app log, so registration continues while the column checks run.
            MigrateCacheDb(database, keyValueDatabase).DoNotWait(coreApp.AppLog);

            // Sets static flags on shared icon resources only; no services are involved.
            SetupCommonTintableImages();

            // Plain singletons: the container builds one instance per interface on first resolve
            // and hands out that same instance afterwards.
            services.AddSingleton<IEventService, EventService>();
            services.AddSingleton<IConnectivityChecker, ConnectivityChecker>();
            services.AddSingleton<ICommandStatusConfig, CommandStatusConfig>();
            services.AddSingleton<IAppReviewService, AppReviewService>();
            services.AddSingleton<ITimeService, TimeService>();
            services.AddSingleton<IGlobalCommands, CommonGlobalCommands>();
            services.AddSingleton<IWalletService, WalletService>();
            services.AddSingleton<IWalletItemValidator, WalletItemValidator>();
            services.AddSingleton<IWalletItemCreator, WalletItemCreator>();
            services.AddSingleton<IWalletServiceDataBaseHelper, WalletServiceDataBaseHelper>();
            services.AddSingleton<IBundleTicketService, BundleTicketService>();
            services.AddSingleton<IStripesTicketService, StripesTicketService>();
            services.AddSingleton<IRecentTicketService, RecentTicketService>();
            services.AddSingleton<IPendingTransactionsHelper, PendingTransactionsHelper>();
            // IShoppingCart is an alias from the usings, so it means the interface in the common
            // ShoppingCart namespace.
            services.AddSingleton<IShoppingCart, ShoppingCart.ShoppingCart>();
            // Being a factory, CreateInputValidationConfig runs only when
            // InputDataValidationConfig is first resolved, and only once.
            services.AddSingleton<InputDataValidationConfig>(_ => CreateInputValidationConfig());
            services.AddSingleton<InputDataValidation>();
            services.AddSingleton<IUserNotificationService, UserNotificationService>();
            // The existing static TextResourcesCache.Instance is registered, so container users
            // and code that reads Instance directly share one object.
            services.AddSingleton<ITextResourcesCache>(TextResourcesCache.Instance);
            // The password error messages are text keys, not resolved strings.
            services.AddSingleton(serviceProvider => new PasswordCheckerErrors
                                                     {
                                                         InvalidInput = Text.INPUT_INCORRECT,
                                                         PasswordToWeak = Text.PASSWORD_TOO_WEAK_ERROR,
                                                         PasswordInconsistent = Text.PASSWORDS_INCONSISTENT
                                                     });
            // Local default rules: a length from 8 to 4096, no whitespace, and zero required
            // digits, special characters or upper-case letters, so with these values no character
            // class is demanded. Server rules can be obtained through the
            // IPasswordCheckerRulesUpdater registered next.
            services.AddSingleton<IPasswordCheckerRules>(_ => new PasswordCheckerRules
                                                              {
                                                                  IsWhiteSpaceAllowed = false,
                                                                  MaxPasswordLength = 4096,
                                                                  MinPasswordLength = 8,
                                                                  NumericCharacterCount = 0,
                                                                  SpecialCharacterCount = 0,
                                                                  UpperCharacterCount = 0,
                                                                  ValidSpecialCharacters = ""
                                                              });
            // The updater gets a delegate, not rules. Each time it invokes that delegate,
            // PasswordRulesUpdateAsync queries the web API and yields new rules, or null when the
            // call fails.
            services.AddSingleton<IPasswordCheckerRulesUpdater>(serviceProvider => new PasswordCheckerRulesUpdater(() => PasswordRulesUpdateAsync(serviceProvider)));
            services.AddSingleton<IPasswordChecker, PasswordChecker>();

            // The duplex purchase blockade timer is set to 20 seconds; DuplexPurchaseHelper
            // receives this config instance from the container.
            services.AddSingleton(new DuplexPurchaseHelperConfig { DuplexPurchaseBlockadeTimerInSeconds = 20 });
            services.AddSingleton<DuplexPurchaseHelper>();
            services.AddSingleton<TicketHolderHelper>();
            services.AddSingleton<IPermissionHelper, CommonPermissionHelper>();
            // Optional registration. Without an AskPermissionDialogConfig in the container the
            // factory returns null, so resolving IAskPermissionDialog gives null and consumers
            // must handle that. With the config, the dialog gets the IPermissionDialogHandler
            // registered just below.
            services.AddSingleton<IAskPermissionDialog, AskPermissionDialog>(serviceProvider =>
            {
                AskPermissionDialogConfig askPermissionConfig = serviceProvider.GetService<AskPermissionDialogConfig>();
                if (askPermissionConfig != null)
                {
                    return new AskPermissionDialog(serviceProvider.GetService<IPermissionDialogHandler>());
                }

                return null;
            });
            // Uses the same condition as the dialog above. With the config, each requested
            // permission is forwarded to AskForPermission using this provider. Without it, an info
            // line is logged on first resolve and null is returned, so no pre-permission dialog is
            // shown.
            services.AddSingleton<IPermissionDialogHandler>(serviceProvider =>
            {
                AskPermissionDialogConfig config = serviceProvider.GetService<AskPermissionDialogConfig>();
                if (config != null)
                {
                    return new PermissionDialogHandler(permission => AskForPermission(permission, serviceProvider));
                }

                serviceProvider.GetService<IAppLog>().Info("Kein AskPermissionDialogConfig hinterlegt - deswegen wird kein vorgeschalteter PermissionDialog angezeigt.");
                return null;
            });
            // Forwarding entry: this yields the same instance as whatever IPayMethodsStrategy the
            // container holds, or null if it holds none.
            services.AddSingleton<IPayMethodsBaseStrategy>(serviceProvider => serviceProvider.GetService<IPayMethodsStrategy>());
            // Concrete common cache strategies are registered under their base classes, so
            // anything that asks for the base type gets the common variant.
            services.AddSingleton<ContentCacheStrategy, CommonContentCacheStrategy>();
            services.AddSingleton<PayMethodsCacheStrategy, CommonPayMethodsCacheStrategy>();
            services.AddSingleton<TariffPointsCacheStrategy, CommonTariffPointsCacheStrategy>();
            services.AddSingleton<ILogoutStrategy, CommonLogoutStrategy>();
            services.AddSingleton<ICustomerDataStrategy, AppCommonCustomerDataStrategy>();
            services.AddSingleton<ITariffPointsStrategy, CommonTariffPointsStrategy>();
            // The reloader holds a delegate that resolves ICommonProductService on each call and
            // reloads the filtered products from the web API; nothing is loaded at registration.
            services.AddSingleton<IProductsReloader>(serviceProvider => new ProductsReloader(() => serviceProvider.GetService<ICommonProductService>().LoadFilteredProductsFromWebApi()));
            services.AddSingleton<IOrderStrategy, AppCommonOrderStrategy>();
            // A default TicketingServiceConfig instance is registered as it is.
            services.AddSingleton(new TicketingServiceConfig());
            services.AddSingleton<ITicketingServiceApp, TicketingServiceApp>();
            // Forwarding entry, so ITicketingService and ITicketingServiceApp return the same
            // TicketingServiceApp singleton. ISettingsHelper, IUserStorage and IProductService
            // forward to their App or Common counterparts in the same way.
            services.AddSingleton<ITicketingService>(serviceProvider => serviceProvider.GetService<ITicketingServiceApp>());
            services.AddSingleton<ILocationProvider, CommonLocationProvider>();
            services.AddSingleton<IMobileNetworkConnectionCheck, MobileNetworkConnectionCheck>();
            services.AddSingleton<ISettingsHelperApp, SettingsHelper>();
            services.AddSingleton<ISettingsHelper>(serviceProvider => serviceProvider.GetService<ISettingsHelperApp>());
            // The mail subject format is read from resources each time the provider runs its
            // delegate, not fixed here, so later resource loads are picked up.
            services.AddSingleton<ILogsServiceMailSubjectFormatProvider>(serviceProvider => new LogsServiceMailSubjectFormatProvider(() => serviceProvider.GetService<IResourcesCacheService>().GetResString(Text.ERROR_LOGS_MAIL_SUBJECT_FORMAT)));
            services.AddSingleton<ILogsService, LogsService>();
            services.AddSingleton<IVersionHelper, CommonVersionHelper>();
            services.AddSingleton<IAppVersionUpdateHelper, AppVersionUpdateHelper>();
            services.AddSingleton<IWebApiFeatureFlagsHelper, WebApiFeatureFlagsHelper>();
            services.AddSingleton<IFavouriteTicketsService, FavouriteTicketService>();
            // CommonSessionLoader, UserStorage, BasePinService and the PIN view model interfaces
            // are aliases in the usings, pinning these names to the namespaces given there.
            services.AddSingleton<ISessionLoader, CommonSessionLoader>();
            services.AddSingleton<TariffPointSearchStationsLogic>();
            services.AddSingleton<UserTrackerDataBaseHelper>();
            services.AddSingleton<ITicketExportToWalletHelper, TicketExportToWalletHelper>();
            services.AddSingleton<IPresentationTracker, PresentationTracker>();
            services.AddSingleton<ITicketHistoryUpdater, TicketHistoryDataHelper>();
            services.AddSingleton<IPurchaseServiceHelper, PurchaseServiceHelper>();
            services.AddSingleton<IPaymentHelper, PaymentHelper>();
            services.AddSingleton<ILoginHelper, LoginHelper>();

            // Transient: every resolve builds a new config and looks up the header and detail
            // fonts again from IFonts.
            services.AddTransient<IMenuViewModelConfig>(serviceProvider => new MenuViewModelConfig
                                                                           {
                                                                               TitleStyle = MenuViewModelTitleStyle.CenterAll,
                                                                               HeaderFont = serviceProvider.GetService<IFonts>().HeaderBold,
                                                                               HeaderColor = CommonColor.MenuHeader,
                                                                               DetailFont = serviceProvider.GetService<IFonts>().TextSmall,
                                                                               DetailColor = CommonColor.MenuDetail,
                                                                               UsesBackCommand = true
                                                                           });
            
            services.AddSingleton<IMenuItemCreator, MenuItemCreator>();
            // UserStorage is the single storage instance; IUserStorage on the next line forwards
            // to it.
            services.AddSingleton<ILocalUserStorage, UserStorage>();
            services.AddSingleton<IUserStorage>(serviceProvider => serviceProvider.GetService<ILocalUserStorage>());
            services.AddSingleton<IPaymentHelper, PaymentHelper>();
            services.AddSingleton<IAccountService, AccountService>();
            services.AddSingleton<IPurchaseService, PurchaseService>();
            services.AddSingleton<IPinService, BasePinService>();
            services.AddSingleton<IAccessControl, AccessControl>();
            services.AddSingleton<IUserService, UserService>();
            services.AddSingleton<IRelationSearchService, RelationSearchService>();
            services.AddSingleton<ICommonProductPresentationUtil, CommonProductPresentationUtil>();
            services.AddSingleton<ICommonProductService, CommonProductService>();
            services.AddSingleton<IProductService>(serviceProvider => serviceProvider.GetService<ICommonProductService>());
            services.AddSingleton<IStationCache, StationCache>();
            services.AddSingleton<IWebViewTask, CommonWebViewTask>();
            services.AddSingleton<UserServiceConfig, UserServiceConfig>();

            services.AddSingleton<IProductParameterCommands, ProductParameterCommands>();
            services.AddSingleton<ICheckOutHelper, CheckOutHelper>();
            services.AddSingleton<ILoginStrategy, CommonLoginStrategy>();

            // The PDF view title is the text key for the route network map.
            services.AddSingleton(_ => new PdfViewConfig {Title = Text.ROUTE_NETWORK_MAP});
            // Runs whenever ITimeServiceMismatchHandler invokes its delegate. Each run starts a
            // wallet refresh without awaiting it. It then shows an info dialog about the clock
            // mismatch, but only if no flag is stored under TimeMismatchDbKey, so the notice
            // appears at most once while that entry stays in the key-value database.
            services.AddSingleton<ITimeServiceMismatchHandler>(serviceProvider => new TimeServiceMismatchHandler(async () =>
            {
                IWalletService walletService = serviceProvider.GetService<IWalletService>();
                IKeyValueDatabase keyValueDb = serviceProvider.GetService<IKeyValueDatabase>();
                IBundleTicketService platformBundleTicketService = serviceProvider.GetService<IBundleTicketService>();
                IPresenter presenter = serviceProvider.GetService<IPresenter>();
                IResourcesCacheService resources = serviceProvider.GetService<IResourcesCacheService>();

                // The wallet refresh runs in the background; the flag check and the dialog below
                // do not wait for it.
                if (walletService != null)
                {
                    walletService.UpdateWalletAsync(false).DoNotWait(serviceProvider.GetService<IAppLog>());
                }

                // Reads the flag in two formats: first an older raw bool? value, then the
                // BoolDatabaseEntry written below. For example, on the first mismatch both are
                // null, so the flag is written and the dialog shown. On a later mismatch the entry
                // exists, HasValue is true and nothing is shown.
                bool? messageDisplayed = await keyValueDb.GetObsoleteValueAsync<bool?>(TimeMismatchDbKey) ?? (await keyValueDb.GetValueAsync<BoolDatabaseEntry>(TimeMismatchDbKey))?.Value;
                if (!messageDisplayed.HasValue)
                {
                    // The flag is stored before the dialog is presented, so the notice is not
                    // repeated even if presenting fails or the app stops while it is open.
                    await keyValueDb.SetValueAsync(TimeMismatchDbKey, new BoolDatabaseEntry {Value = true});

                    // The list is handed to the view model before the accept button exists; the
                    // button added below goes into this same list instance.
                    var acceptDialogMenuItems = new ObservableList<MenuItem>();

                    IErrorDialogViewModel errordialogVm = serviceProvider.GetService<IErrorDialogViewModel>();
                    errordialogVm.Title = "";
                    errordialogVm.Description = resources.GetResString(Text.TIME_MISMATCH_INFO);
                    errordialogVm.TestAutomationId = UITestAutomation.TIME_MISMATCH;
                    errordialogVm.SetItems(acceptDialogMenuItems);

                    // The button reuses the dialog view model's accept-button automation id, so UI
                    // tests find it under the usual id.
                    StyledButtonMenuItem buttonitem = new StyledButtonMenuItem(serviceProvider.GetService<ICoreApp>())
                                                      {
                                                          TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                                                          Title = resources.GetResString(Text.ACCEPT)
                                                      };
                    // Accepting only dismisses this dialog; the flag was already stored.
                    buttonitem.ButtonCommand = new AsyncCommand(buttonitem, async () => { await presenter.DismissDialogAsync(errordialogVm); });

                    acceptDialogMenuItems.Add(buttonitem);

                    // Presented straight from the handler, unlike the login dialog in
                    // LoginUnauthorizedAction, which is queued on the UI thread.
                    await presenter.PresentDialogAsync(errordialogVm);
                }
            }));

            // The local handlers share one pattern: act only in the listed states, resolve the
            // service from coreApp when the event fires, and skip if it is null. Location,
            // notifications and the version check run on Active or Inactive. Pending transactions,
            // the station cache and resource loading run on Inactive only.
            async Task UpdateUserLocationAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Active || args.CurrentAppState == AppState.Inactive)
                {
                    var provider = coreApp.GetService<ILocationProvider>();
                    if (provider != null)
                    {
                        await provider.GetUserLocationAsync(RequestState.FromCache, true);
                    }
                }
            }

            async Task CheckPendingTransactionsAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Inactive)
                {
                    IPendingTransactionsHelper pendingTransactions = coreApp.GetService<IPendingTransactionsHelper>();
                    if (pendingTransactions != null)
                    {
                        await pendingTransactions.CheckPendingTransactionsAsync();
                    }
                }
            }

            async Task DisplayNotificationsAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Active || args.CurrentAppState == AppState.Inactive)
                {
                    IUserNotificationService userNotificationService = coreApp.GetService<IUserNotificationService>();
                    if (userNotificationService != null)
                    {
                        await userNotificationService.DisplayNotifications();
                    }
                }
            }

            async Task CheckVersionAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Active || args.CurrentAppState == AppState.Inactive)
                {
                    IAppVersionUpdateHelper appVersionUpdateHelper = coreApp.GetService<IAppVersionUpdateHelper>();
                    if (appVersionUpdateHelper != null)
                    {
                        await appVersionUpdateHelper.CheckVersion();
                    }
                }
            }

            async Task UpdateStationCacheAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Inactive)
                {
                    IStationCache stationCache = coreApp.GetService<IStationCache>();
                    if (stationCache != null)
                    {
                        await stationCache.UpdateAsync(false);
                    }
                }
            }

            async Task LoadResourcesAsync(AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState == AppState.Inactive)
                {
                    IResourcesCacheService resourceService = coreApp.GetService<IResourcesCacheService>();
                    if (resourceService != null)
                    {
                        await resourceService.LoadResources();
                    }
                }
            }

            // Each handler is a separate subscription that starts its task without awaiting it, so
            // on one state change they all start in turn without waiting for one another. The
            // time-difference update uses the same Active-or-Inactive filter as the location
            // handler.
            appLifecycleService.AppStateChanged += (sender, args) =>
                                                   {
                                                       if (args.CurrentAppState == AppState.Active || args.CurrentAppState == AppState.Inactive)
                                                       {
                                                           ITimeService timeService = coreApp.GetService<ITimeService>();
                                                           if (timeService != null)
                                                           {
                                                               // The null-conditional skips DoNotWait if
                                                               // UpdateTimeDifferenceAsync returns a null Task.
                                                               Task task = timeService.UpdateTimeDifferenceAsync();
                                                               task?.DoNotWait(coreApp.AppLog);
                                                           }
                                                       }
                                                   };

            // The remaining subscriptions wrap the local functions above; their order here only
            // sets the order in which their tasks start.
            appLifecycleService.AppStateChanged +=
                (sender, args) => UpdateUserLocationAsync(args).DoNotWait(coreApp.AppLog);

            appLifecycleService.AppStateChanged +=
                (sender, args) => CheckPendingTransactionsAsync(args).DoNotWait(coreApp.AppLog);

            appLifecycleService.AppStateChanged +=
                (sender, args) => DisplayNotificationsAsync(args).DoNotWait(coreApp.AppLog);

            appLifecycleService.AppStateChanged +=
                (sender, args) => CheckVersionAsync(args).DoNotWait(coreApp.AppLog);

            appLifecycleService.AppStateChanged +=
                (sender, args) => UpdateStationCacheAsync(args).DoNotWait(coreApp.AppLog);

            appLifecycleService.AppStateChanged +=
                (sender, args) => LoadResourcesAsync(args).DoNotWait(coreApp.AppLog);

            // Runs synchronously during initialization, so the install id is present before
            // Initialize returns.
            SetUniqueAppInstallId(keyValueDatabase, configuration);

            // Loads the resource cache's initial state before the view models are registered.
            resourcesCacheService.LoadInitialResourcesState();

            // View models are registered last. For a type registered more than once, GetService
            // returns the registration added last.
            SetupViewModels(services);
        }

        /// <summary>
        /// Every view model is transient, so each resolve gives a new instance. AskForPermission
        /// and the clock-mismatch handler rely on this when they set a view model's properties
        /// before presenting it.
        /// </summary>
        private static void SetupViewModels(IServiceCollection services)
        {
            // viewModels
            services.AddTransient<IPurchaseCommand, PurchaseCommand>();
            services.AddTransient<IListSelectionDialogViewModel, ListSelectionDialogViewModel>();
            services.AddTransient<IErrorDialogViewModel, ErrorDialogViewModel>();
            services.AddTransient<IForgotPasswordViewModel, ForgotPasswordViewModel>();
            services.AddTransient<IForgotPasswordViewModelFactory, ForgotPasswordViewModelFactory>();
            services.AddTransient<IInfoDialogViewModel, InfoDialogViewModel>();
            services.AddTransient<ICommandProgressViewModel, CommandProgressViewModel>();
            services.AddTransient<IAddressViewModel, AddressViewModel>();
            services.AddTransient<IAmazonPayViewModel, AmazonPayViewModel>();
            services.AddTransient<IApplePayViewModel, ApplePayViewModel>();
            services.AddTransient<IListSelectionDropDownViewModel, ListSelectionDropDownViewModel>();
            services.AddTransient<IForceAppUpdateViewModel, ForceAppUpdateViewModel>();
            services.AddTransient<IAskPermissionViewModel, AskPermissionViewModel>();
            services.AddTransient<IBarcodeViewModel, BarcodeViewModel>();
            services.AddTransient<IBaseResetPinViewModel, BaseResetPinViewModel>();
            services.AddTransient<IProductDisplayViewModel, ProductDisplayViewModel>();
            services.AddTransient<IBundleTicketViewModel, BundleTicketViewModel>();
            services.AddTransient<ITariffPointSelectionSearchViewModel, TariffPointSelectionSearchViewModel>();
            services.AddTransient<IChangePasswordViewModel, ChangePasswordViewModel>();
            services.AddTransient<ICheckOutOverviewViewModel, CheckOutOverviewViewModel>();
            services.AddTransient<ICheckOutReviewViewModel, CheckOutReviewViewModel>();
            services.AddTransient<ISharingViewModel, SharingViewModel>();
            services.AddTransient<IPdfViewModel, PdfViewModel>();
            services.AddTransient<IContentCachePdfViewModel, ContentCachePdfViewModel>();
            services.AddTransient<IContactViewModel, ContactViewModel>();
            services.AddTransient<ICreateNewTicketHolderViewModel, CreateNewTicketHolderViewModel>();
            services.AddTransient<ICreditCardOrDebitViewModel, CreditCardOrDebitViewModel>();
            services.AddTransient<ICustomerNotificationViewModel, CustomerNotificationViewModel>();
            services.AddTransient<IDateAndTimePickerViewModel, DateAndTimePickerViewModel>();
            services.AddTransient<IFavouriteTicketsViewModel, FavouriteTicketsViewModel>();
            services.AddTransient<IGooglePayViewModel, GooglePayViewModel>();
            services.AddTransient<ITicketHistoryViewModel, TicketHistoryViewModel>();
            services.AddTransient<ISingleTicketHistoryViewModel, SingleTicketHistoryViewModel>();
            services.AddTransient<ITicketInfoExportDialogViewModel, TicketInfoExportDialogViewModel>();
            services.AddTransient<ITicketInfoDialogViewModel, TicketInfoDialogViewModel>();
            services.AddTransient<IGroupedWalletViewModel, GroupedWalletViewModel>();
            services.AddTransient<IHelpViewModel, HelpViewModel>();
            services.AddTransient<IImageDialogViewModel, ImageDialogViewModel>();
            services.AddTransient<IImprintViewModel, ImprintViewModel>();
            services.AddTransient<ILegalViewModel, LegalViewModel>();
            services.AddTransient<IGoogleMapsPrivacyPolicyLegalViewModel, GoogleMapsPrivacyPolicyLegalViewModel>();
            services.AddTransient<ILogPayBillingAddressViewModel, LogPayBillingAddressViewModel>();
            services.AddTransient<IOnboardingFrameViewModel, OnboardingViewModel>();
            services.AddTransient<IOpenSourceLicensesViewModel, OpenSourceLicensesViewModel>();
            services.AddTransient<ISingleOpenSourceLicenseViewModel, SingleOpenSourceLicenseViewModel>();
            services.AddTransient<IOpenSourceLicensesViewModel, OpenSourceLicensesViewModel>();
            services.AddTransient<IPayPalViewModel, PayPalViewModel>();
            services.AddTransient<ICreditCardWebRegistrationViewModel, CreditCardWebRegistrationViewModel>();
            services.AddTransient<IDefaultMyProfileViewModel, DefaultMyProfileViewModel>();
            services.AddTransient<IInputDialogViewModel, InputDialogViewModel>();
            services.AddTransient<IPayMethodsViewModel, PayMethodsViewModel>();
            services.AddTransient<IPdfOverviewViewModel, PdfOverviewViewModel>();
            services.AddTransient<IPinViewModel, PinViewModel>();
            services.AddTransient<IPinAuthenticationViewModel, PinAuthenticationViewModel>();
            services.AddTransient<IPinSetupViewModel, PinSetupViewModel>();
            services.AddTransient<IPrepaidViewModel, PrepaidViewModel>();
            services.AddTransient<ITicketHolderOverviewViewModel, TicketHolderOverviewViewModel>();
            services.AddTransient<ISepaWebRegistrationViewModel, SepaWebRegistrationViewModel>();
            services.AddTransient<IRegisterPayMethodViewModel, RegisterPayMethodViewModel>();
            services.AddTransient<IResetPinViewModel, ResetPinViewModel>();
            services.AddTransient<IShoppingCartViewModel, ShoppingCartViewModel>();
            services.AddTransient<ITermsUpdateViewModel, TermsUpdateViewModel>();
            services.AddTransient<IFullScreenTicketViewModel, FullScreenTicketViewModel>();

    }

        /// <summary>
        /// Launch-time checks. Old logs are deleted synchronously if a logs service exists. The
        /// location, notification, version and time-difference checks are then started without
        /// awaiting, so the returned task completes once they have been started, not when they
        /// finish. The AppStateChanged handlers in Initialize repeat the same checks on later state
        /// changes.
        /// </summary>
        public static async Task PerformAppStartedChecks(ICoreApp coreApp)
        {
            ILogsService logsService = coreApp.GetService<ILogsService>();
            logsService?.DeleteOldLogs();

            var locationProvider = coreApp.GetService<ILocationProvider>();
            if (locationProvider != null)
            {
                // Uses the same RequestState.FromCache request as the Active/Inactive location
                // handler.
                locationProvider.GetUserLocationAsync(RequestState.FromCache, true).DoNotWait(coreApp.AppLog);
            }

            var userNotificationService = coreApp.GetService<IUserNotificationService>();
            if (userNotificationService != null)
            {
                userNotificationService.DisplayNotifications().DoNotWait(coreApp.AppLog);
            }

            var updateHelper = coreApp.GetService<IAppVersionUpdateHelper>();
            if (updateHelper != null)
            {
                updateHelper.CheckVersion().DoNotWait(coreApp.AppLog);
            }
            ITimeService timeService = coreApp.GetService<ITimeService>();
            timeService.UpdateTimeDifferenceAsync().DoNotWait(coreApp.AppLog);
        }

        /// <summary>
        /// Creates the install id once. The key name comes from configuration. If the stored entry
        /// is missing, or its value is null, empty or whitespace, a new Guid formatted with "N" (32
        /// hex digits, no hyphens) is written with IsUsed set. An existing non-blank value is left
        /// untouched, so the id stays the same across launches.
        /// </summary>
        private static void SetUniqueAppInstallId(IKeyValueDatabase keyValueDatabase, IConfiguration configuration)
        {
            string uniqueAppIdDbKey = configuration.GetValue<string>(CommonConfigValues.UniqueAppIdDbKey);

            SettingDbEntry uniqueAppSetting = keyValueDatabase.GetValue<SettingDbEntry>(uniqueAppIdDbKey);

            if (string.IsNullOrWhiteSpace(uniqueAppSetting?.Value))
            {
                var uuid = Guid.NewGuid().ToString("N");

                var entry = new SettingDbEntry
                {
                    Id = uniqueAppIdDbKey,
                    IsUsed = true,
                    Value = uuid
                };

                keyValueDatabase.SetValue(uniqueAppIdDbKey, entry);
            }
        }

        private static async Task MigrateCacheDb(IDatabase cacheDb, IKeyValueDatabase keyValueDatabase)
        {
            // The four Station columns this migration ensures exist. Each is checked separately,
            // so a database missing only some of them gets only those.
            var newColumns = new List<string> { "TariffPointIdent", "ZoneShortDescription", "Ifopt", "Rank" };
            foreach (var newColumn in newColumns)
            {
                // For example, if Ifopt and Rank are missing, two columns are added and
                // StationCacheInfo is set to null twice. If all four exist, nothing is written at
                // all.
                if (!await cacheDb.HasColumn<Station>(newColumn))
                {
                    await cacheDb.AddColumn(newColumn);
                    // Clears the stored StationCacheInfo entry whenever the Station table gains a
                    // column.
                    keyValueDatabase.SetValue<StationCacheInfoBase>("StationCacheInfo", null);
                }
            }
        }

        /// <summary>
        /// Fetches password rules from the web API. On success, the server's length limits,
        /// required character counts and allowed special characters replace the defaults, while
        /// whitespace stays disallowed whatever the server says. On failure it returns null, not
        /// the default rules.
        /// </summary>
        private static async Task<IPasswordCheckerRules> PasswordRulesUpdateAsync(IServiceProvider serviceProvider)
        {
            WebApiResponse<PasswordSecurityRules, VasWebApiError> webResult = await serviceProvider.GetService<IVasWebApi>().GetPasswordSecurityRules();
            if (webResult.Success)
            {
                return new PasswordCheckerRules
                       {
                           IsWhiteSpaceAllowed = false,
                           MaxPasswordLength = webResult.Content.MaxPasswordLength,
                           MinPasswordLength = webResult.Content.MinPasswordLength,
                           NumericCharacterCount = webResult.Content.NumericCharacterCount,
                           SpecialCharacterCount = webResult.Content.SpecialCharacterCount,
                           UpperCharacterCount = webResult.Content.UpperCharacterCount,
                           ValidSpecialCharacters = webResult.Content.ValidSpecialCharacters
                       };
            }

            return null;
        }

        /// <summary>
        /// Opens the key-value store as a SQLite file with a fixed name in the platform's documents
        /// folder, so every call targets the same file. The text and image enum JSON converters are
        /// passed in so that stored enum values can be written and read back. CreateVasWebApi gives
        /// the web API JSON the same two converters. The returned instance is not registered here.
        /// </summary>
        public static IKeyValueDatabase CreateKeyValueDatabase(ICoreApp coreApp)
        {
            string myDocs = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string databasePath = Path.Combine(myDocs, "KeyValueDatabase.sqlite3");

            var keyValueDatabase = new KeyValueDatabase(coreApp.AppLog,
                                                        databasePath,
                                                        new List<JsonConverter>
                                                        {
                                                            new TextEnumConverter(coreApp),
                                                            new ImageEnumConverter()
                                                        });

            return keyValueDatabase;
        }

        /// <summary>
        /// Wires the web API. It fixes the target system, optionally overrides every server path
        /// from an environment variable, and registers the access config, session, environment and
        /// API singletons. The environment object is changed before it is registered, so every
        /// consumer sees these values.
        /// </summary>
        public static void CreateVasWebApi(ICoreApp coreApp, IServiceCollection services, VasWebApiEnvironment vasWebApiEnvironment, HttpClient httpClient)
        {
            // Set unconditionally; the session registered below copies TargetSystem when it is
            // first resolved.
            vasWebApiEnvironment.TargetSystem = TargetSystem.DorbeFen;
            // VAS_SERVER_URL, when set, replaces the server paths of every target system (e.g. a
            // server on this machine); unset, the configured ones stay.
            var serverUrl = Environment.GetEnvironmentVariable("VAS_SERVER_URL")?.TrimEnd('/');
            // An unset or empty variable leaves all paths as configured. Trailing slashes were
            // trimmed above, so a value ending in '/' gives the same path as one without it.
            if (!string.IsNullOrEmpty(serverUrl))
            {
                // The chained assignments give all eight server paths the same value: local
                // machine, dev, test and prod, each in the plain and the NonWS variant.
                vasWebApiEnvironment.ServerPathDevLocalMachine = vasWebApiEnvironment.ServerPathDev = serverUrl;
                vasWebApiEnvironment.ServerPathTest = vasWebApiEnvironment.ServerPathProd = serverUrl;
                vasWebApiEnvironment.ServerPathNonWSDevLocalMachine = vasWebApiEnvironment.ServerPathNonWSDev = serverUrl;
                vasWebApiEnvironment.ServerPathNonWSTest = vasWebApiEnvironment.ServerPathNonWSProd = serverUrl;
            }
            // Built once, on first resolve. The client id and version headers are read from
            // ISystemInfoHelper at that moment and then stay fixed, and HttpClientProvider always
            // returns the one HttpClient passed into this method.
            services.AddSingleton(serviceProvider => new WebApiAccessConfig
                                                    {
                                                        IsDebug = vasWebApiEnvironment.IsDebug,
                                                        LoggingEnabled = true,
                                                        HttpClientProvider = () => httpClient,
                                                        CustomHeaders = new Dictionary<string, string>
                                                                        {
                                                                            { "CLIENT_ID", serviceProvider.GetService<ISystemInfoHelper>().GetAppIdentifier() },
                                                                            { "CLIENT_VERSION", serviceProvider.GetService<ISystemInfoHelper>().GetAppVersion() }
                                                                        },
                                                        CustomConverters = new List<JsonConverter>
                                                                           {
                                                                               new TextEnumConverter(serviceProvider.GetService<ICoreApp>()),
                                                                               new ImageEnumConverter()
                                                                           }
                                                    });
            // The session loader only resolves ITicketingServiceApp and discards it. The first
            // call creates that singleton, and later calls just find the existing one.
            vasWebApiEnvironment.SessionLoader = () => { coreApp.GetService<ITicketingServiceApp>(); };
            services.AddSingleton<IWebApiAccess<VasWebApiError>, WebApiAccess<VasWebApiError>>();
            // The session starts with no credentials and no login data; its unauthorized delegate
            // runs LoginUnauthorizedAction with this provider.
            services.AddSingleton<IVasWebApiSession>(serviceProvider => new VasWebApiSession
                                                                        {
                                                                            Credentials = null,
                                                                            TargetSystem = vasWebApiEnvironment.TargetSystem,
                                                                            LoginData = null,
                                                                            LoginUnauthorizedAction = () => LoginUnauthorizedAction(serviceProvider)
                                                                        });
            // Registers the environment instance changed above, not a copy.
            services.AddSingleton(vasWebApiEnvironment);
            services.AddSingleton<IVasWebApi, VasWebApi>();
            services.AddSingleton<ICrossLatestVersion, CommonCrossLatestVersion>();
            services.AddSingleton<IConnectivity, CommanConnectivity>();
        }


        /// <summary>
        /// Runs as the session's LoginUnauthorizedAction. If no IMyAppViewModel is among the main
        /// view model's sub view models, nothing happens. App-clip sessions are logged out only.
        /// Other users are logged out, all dialogs are dismissed, and a login dialog prefilled with
        /// the previous address is queued.
        /// </summary>
        private static async Task LoginUnauthorizedAction(IServiceProvider serviceProvider)
        {
            IPresenter presenter = serviceProvider.GetService<IPresenter>();

            // The address falls back in order: the session's credential email, then the last-login
            // user name, then an empty string. It is read before Logout runs, so it holds the
            // value from the session being ended.
            var oldMailAddress = serviceProvider.GetService<ITicketingServiceApp>()?.Session?.Credentials?.Email ??
                                 serviceProvider.GetService<IAccountService>().UserNameLastLogin ?? "";

            // Only the first matching sub view model is used.
            IViewModel myAppVm = presenter.MainViewModel.SubViewModels.FirstOrDefault(vm => vm is IMyAppViewModel);
            if (myAppVm is IMyAppViewModel baseMyAppViewModel)
            {
                // Comparing with == true treats a missing service, a missing session or a null
                // flag as a regular user.
                if (serviceProvider.GetService<ITicketingServiceApp>()?.Session?.IsAppClipUser == true)
                {
                    await baseMyAppViewModel.Logout();
                    return;
                }

                await baseMyAppViewModel.Logout();
                // Dismissing every dialog first keeps no earlier dialog open behind the login
                // dialog.
                await presenter.DismissAllDialogsAsync();

                // If ILoginHelper is not registered, loginVm is null and no dialog follows.
                // LoginSuccessful is passed along with the address.
                var loginVm = serviceProvider.GetService<ILoginHelper>()?.GetLoginViewModel(baseMyAppViewModel.LoginSuccessful, oldMailAddress);

                if (loginVm != null)
                {
                    // Presentation is queued on the UI thread without awaiting, so this method
                    // returns before the login dialog appears.
                    serviceProvider.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(async () => { await presenter.PresentDialogAsync(loginVm); });
                }
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, so callers may change it freely. Hbf and
        /// Hauptbahnhof map to each other, and the key Haupt also maps to Hbf. For example, looking
        /// up "Hauptbahnhof" gives "Hbf".
        /// </summary>
        public static Dictionary<string, string> GetCommonStationNameAssociation()
        {
            var associations = new Dictionary<string, string>
                               {
                                   { "Hbf", "Hauptbahnhof" },
                                   { "Hauptbahnhof", "Hbf" },
                                   { "Haupt", "Hbf" }
                               };
            return associations;
        }

        /// <summary>
        /// Sets IsTintable on shared static icon resources. The change holds for every user of
        /// these resources for the rest of the process and is made at the start of Initialize.
        /// </summary>
        private static void SetupCommonTintableImages()
        {
            CommonImageRessource.ICON_ADD_TO_CART.IsTintable = true;
            CommonImageRessource.ICON_ARROW_DOWN.IsTintable = true;
            CommonImageRessource.ICON_ARROW_LEFT.IsTintable = true;
            CommonImageRessource.ICON_ARROW_RIGHT.IsTintable = true;
            CommonImageRessource.ICON_ARROW_UP.IsTintable = true;
            CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW.IsTintable = true;
            CommonImageRessource.ICON_INPUT_PASSWORD_VIEW.IsTintable = true;
            CommonImageRessource.ICON_MAP_FULLSCREEN.IsTintable = true;
            CommonImageRessource.ICON_MAP_FULLSCREEN_CLOSE.IsTintable = true;
            CommonImageRessource.ICON_MAP_LOCATE.IsTintable = true;
            CommonImageRessource.ICON_MAP_LOCATION.IsTintable = true;
            CommonImageRessource.ICON_NAV_BACK.IsTintable = true;
            CommonImageRessource.ICON_NAV_CART.IsTintable = true;
            CommonImageRessource.ICON_NAV_CLOSE.IsTintable = true;
            CommonImageRessource.ICON_NAV_EDIT.IsTintable = true;
            CommonImageRessource.ICON_NAV_MAP.IsTintable = true;
            CommonImageRessource.ICON_NAV_SEARCH.IsTintable = true;
            CommonImageRessource.ICON_PAYMENTS_METHODS.IsTintable = true;
            CommonImageRessource.ICON_TICKET_AMOUNT_MINUS.IsTintable = true;
            CommonImageRessource.ICON_TICKET_AMOUNT_PLUS.IsTintable = true;
            CommonImageRessource.ICON_TICKET_HISTORY.IsTintable = true;
            CommonImageRessource.ICON_TICKET_SHAPE_BOTTOM.IsTintable = true;
            CommonImageRessource.ICON_TICKET_SHAPE_TOP.IsTintable = true;
            CommonImageRessource.ICON_TICKETINFO_CLOSE.IsTintable = true;
            CommonImageRessource.ICON_TICKETINFO_OPEN.IsTintable = true;
        }

        /// <summary>
        /// Builds the validation config. Each validation failure maps to a text key, and the
        /// supported credit card types are American Express, MasterCard and Visa.
        /// ValidSepaCountries lists two-letter country codes. It is called only through the
        /// InputDataValidationConfig factory in Initialize, on first resolve.
        /// </summary>
        private static InputDataValidationConfig CreateInputValidationConfig()
        {
            var inputValidationConfig = new InputDataValidationConfig
                                        {
                                            InvalidBicError = Text.INVALID_BIC_ERROR,
                                            ShortInputError = Text.ERROR_INPUT_SHORT,
                                            InvalidIbanError = Text.INVALID_IBAN_ERROR,
                                            BirthError = Text.BIRTH_ERROR,
                                            BirthMinAge6Error = Text.BIRTH_MIN_AGE_6_ERROR,
                                            BirthMinAge18Error = Text.BIRTH_MIN_AGE_18_ERROR,
                                            BirthMaxAgeError = Text.BIRTH_MAX_AGE_ERROR,
                                            BirthFutureDateError = Text.BIRTH_FUTURE_DATE_ERROR,
                                            LongInputError = Text.ERROR_INPUT_LONG,
                                            InvalidCreditNumber = Text.CREDIT_CARD_NUMBER_INVALID_ERROR,
                                            ExpirationDateExpiredError = Text.CREDIT_CARD_EXPIRATION_DATE_EXPIRED_ERROR,
                                            InvalidExpirationDate = Text.CREDIT_CARD_EXPIRATION_DATE_INVALID_ERROR,
                                            InvalidInputError = Text.INPUT_INCORRECT,
                                            InvalidCharError = Text.ERROR_WRONG_CHARACTER,
                                            SupportedCreditCardTypes = new List<CreditCardTypeType>
                                                                       {
                                                                           CreditCardTypeType.AmericanExpress,
                                                                           CreditCardTypeType.MasterCard,
                                                                           CreditCardTypeType.Visa
                                                                       },
                                            ValidSepaCountries = new List<string>
                                                                 {
                                                                     "BE",
                                                                     "BG",
                                                                     "DK",
                                                                     "DE",
                                                                     "EE",
                                                                     "FI",
                                                                     "FR",
                                                                     "GR",
                                                                     "GB",
                                                                     "IE",
                                                                     "IS",
                                                                     "IT",
                                                                     "HR",
                                                                     "LV",
                                                                     "LI",
                                                                     "LT",
                                                                     "LU",
                                                                     "MT",
                                                                     "MC",
                                                                     "NL",
                                                                     "NO",
                                                                     "AT",
                                                                     "PL",
                                                                     "PT",
                                                                     "RO",
                                                                     "SM",
                                                                     "SE",
                                                                     "CH",
                                                                     "SK",
                                                                     "SI",
                                                                     "ES",
                                                                     "CZ",
                                                                     "HU",
                                                                     "CY"
                                                                 }
                                        };

            // A fresh config is returned on each call; the container keeps the one made on first
            // resolve.
            return inputValidationConfig;
        }
    }
}
