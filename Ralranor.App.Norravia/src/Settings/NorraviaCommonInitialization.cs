/*
 * Registers the app's services, settings objects and view models in a dependency-injection
 * collection, and adds a helper that runs a login from outside the usual screens. Initialize first
 * marks shared icons as tintable and sets up the web API, then adds singletons and transients.
 * Most settings objects come from factories that run only when the built provider first resolves
 * them, so values such as the system language or resource strings are read at that moment. Several
 * registrations forward one interface to an existing singleton, so two or more interfaces share
 * one instance. The main view model factory builds its tabs from those shared singletons.
 */
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Norravia.NorraviaSingleSignOn;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Product;
using Ralranor.App.Norravia.Settings.Enquiry;
using Ralranor.App.Norravia.Strategy;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Norravia.UserTracker;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Settings;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services.AuthenticationServices;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.WebView;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.KlarnaApp;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPayApp;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Payment.VASInvoiceApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Norravia.Settings
{
    /// <summary>
    /// Holds only static methods, so callers never need an instance; the state it sets up lives in
    /// the service collection and in the shared image resources.
    /// </summary>
    public class NorraviaCommonInitialization
    {
        /// <summary>
        /// Must run before the service provider is built from services, since it only adds
        /// registrations and never resolves anything itself. The one exception is
        /// CreateParameterConfig, which runs eagerly. coreApp and httpClient are captured by
        /// factories and the web API setup and used later, at resolve time.
        /// </summary>
        public static void Initialize(ICoreApp coreApp, IServiceCollection services, HttpClient httpClient)
        {
            // Runs before any registration and changes static image objects, so the tint flags
            // apply process-wide, including to views resolved later from this collection.
            SetupCommonTintableImages();

            var onboardingImages = new IImage[]
            {
                NorraviaImageRessource.IMG_ONBOARDING_1
            };

            // The web API registrations are added before the station and product registrations
            // that follow, through the shared CreateVasWebApi helper.
            WebApiInitialization(coreApp, services, httpClient);

            // The loader gets a delegate rather than ready data, so the three resource strings are
            // looked up only when the loader invokes it, not when the singleton is created.
            services.AddSingleton<IStationCacheInfoLoader>((serviceProvider) =>
            {
                return new StationCacheInfoLoader(() =>
                {
                    // Each station string is one resource text holding names separated by
                    // semicolons; a missing resource gives null and flows through as null.
                    string stationACachText =
                        serviceProvider.GetService<IResourcesCacheService>().GetResString(NorraviaText.LIST_STATION_A);
                    string stationBCachText =
                        serviceProvider.GetService<IResourcesCacheService>().GetResString(NorraviaText.LIST_STATION_B);
                    string stationCCachText =
                        serviceProvider.GetService<IResourcesCacheService>().GetResString(NorraviaText.LIST_STATION_C);

                    // Null-conditional split: a null text gives a null list instead of throwing,
                    // so each list stays null exactly when its source text is null.
                    List<string> listStationA = stationACachText?.Split(';').ToList();
                    List<string> listStationB = stationBCachText?.Split(';').ToList();
                    List<string> listStationC = stationCCachText?.Split(';').ToList();

                    // ListStations starts from list A, so it is null whenever A is null, even if B
                    // or C exist. A null B or C is treated as empty. For A = "x;y", B = null, C =
                    // "z", ListStations is [x, y, z] while Stations becomes "x;y;;z", because
                    // string interpolation writes null as an empty segment.
                    return new NorraviaStationCacheInfo
                    {
                        StationA = stationACachText,
                        StationB = stationBCachText,
                        StationC = stationCCachText,

                        ListStationA = listStationA,
                        ListStationB = listStationB,
                        ListStationC = listStationC,

                        ListStations = listStationA?.Concat(listStationB ?? new List<string>())
                            .Concat(listStationC ?? new List<string>()).ToList(),
                        Stations = $"{stationACachText};{stationBCachText};{stationCCachText}"
                    };
                });
            });

            // Maps three different search texts to one station id, so each of those queries
            // resolves to the same station. Name associations come from the shared common table.
            services.AddSingleton<StationCacheConfig>(serviceProvider =>
            {
                return new StationCacheConfig
                {
                    SearchTextStationIdAssociation = new Dictionary<string, int>
                    {
                        ["Airport"] = 9260009,
                        ["Flughafen BER"] = 9260009,
                        ["BER"] = 9260009
                    },
                    SearchTextStationNameAssociation = CommonInitialization.GetCommonStationNameAssociation()
                };
            });

            services.AddSingleton<IAppStartCommand, AppStartCommand>();

            // Built eagerly as one object. The same instance is registered as IFeatureFlags below
            // and passed directly to the ticketing service initialization, so both see identical
            // flag values.
            var featureFlags = new NorraviaFeatureFlags
            {
                HasApplePay = true,
                HasTargetSystemSwitch = false,
                HasNotifications = true,
                HasGooglePay = true,
                HasPrepaid = true,
                HasPayPal = true,
                HasGuestCheckout = true,
                HasApplePayGuestCheckout = true,
                HasUserTracker = true,
                HasBuyAgainButton = true,
                AlwaysShowTimeTicketsInfo = true,
                ShowTermsUpdateView = true,
                ShowAppUpdateInfo = true,
                HasStationMonitor = false,
                ShowAvailableBundleTicketsInWallet = true,
                ShowAvailableBundleTicketsInTicketShop = true,
                HasHapticFeedback = true,
                HasChatTool = true,
                HasTicketExportToGoogleWallet = false,
                HasTicketExportToAppleWallet = true,
                HasGender = true,
                HasDiverseGender = true,
                HasAmazonPay = true,
                ShowConsentView = true,
                UseSSO2 = true,
                HasStoreReview = true,
                HasKlarna = false,
                ProductParametersNotChangeableOnActiveBundleTicket = true
            };

            services.AddSingleton<IFonts, NorraviaFonts>();

            // Transient: every resolve builds a new config and reads the header and detail fonts
            // from the IFonts singleton at that time.
            services.AddTransient<IMenuViewModelConfig>((serviceProvider) =>
            {
                return new MenuViewModelConfig
                {
                    TitleStyle = MenuViewModelTitleStyle.SectionTitleNoBottomSpace,
                    HeaderFont = serviceProvider.GetService<IFonts>().HeaderBold,
                    HeaderColor = CommonColor.MenuHeader,
                    DetailFont = serviceProvider.GetService<IFonts>().TextSmall,
                    DetailColor = CommonColor.MenuDetail,
                    UsesBackCommand = true
                };
            });

            services.AddSingleton<IShoppingCartConfig>((serviceProvider) =>
            {
                return new ShoppingCartConfig
                {
                    MaxItemCount = 10,
                };
            });

            // The product service config is built from coreApp only on first resolve, then reused
            // as a singleton.
            services.AddSingleton<ProductServiceConfig>((serviceProvider) =>
            {
                return NorraviaProductServiceInitialization.GetProductServiceConfig(coreApp);
            });

            // Registered as a ready instance, so the provider returns this exact object and never
            // builds its own.
            services.AddSingleton<IFeatureFlags>(featureFlags);

            // ServerUserStorage is the single implementation behind both storage interfaces;
            // IUserStorage is forwarded to it next.
            services.AddSingleton<ILocalUserStorage, ServerUserStorage>();

            // Forwarding factory: resolving IUserStorage returns the ILocalUserStorage singleton,
            // so both interfaces share one storage instance and its state.
            services.AddSingleton<IUserStorage>((serviceProvider) =>
            {
                return serviceProvider.GetService<ILocalUserStorage>();
            });

            // Called eagerly during registration, not from a factory, so whatever it sets up
            // exists before the provider is built.
            NorraviaProductServiceInitialization.CreateParameterConfig();

            services.AddSingleton<ITicketItemHelper, NorraviaTicketItemHelper>();
            // Registered under its own concrete type so the forwarding factory below can resolve
            // that one instance.
            services.AddSingleton<NorraviaProductServiceExtension, NorraviaProductServiceExtension>();
            // Forwards so that code asking for the base ProductServiceExtension gets the same
            // Norravia instance.
            services.AddSingleton<ProductServiceExtension>((serviceProvider) =>
            {
                return serviceProvider.GetService<NorraviaProductServiceExtension>();
            });

            // AskPermissionDialog

            services.AddSingleton<AskPermissionDialogConfig>((_) =>
            {
                // The two permission images are fixed here; the config is created once on first
                // resolve.
                return new AskPermissionDialogConfig()
                {
                    AskLocationImage = NorraviaImageRessource.IMG_ASK_LOCATION,
                    AskNotificationImage = NorraviaImageRessource.IMG_ASK_NOTIFICATIONS
                };
            });

            services.AddSingleton<ITermsHelper, NorraviaTermsHelper>();

            services.AddSingleton<IPrePurchaseHelper, NorraviaPrePurchaseHelper>();

            // Concrete singleton with no interface; the three provider registrations that follow
            // resolve it, so it is constructed once and shared.
            services.AddSingleton<NorraviaAuthenticationServicesConfigs>();

            // One NorraviaAuthenticationServicesConfigs singleton backs the PIN, access control
            // and fingerprint registrations below, so all three read the same object.
            services.AddSingleton<IPinServiceConfigProvider>((serviceProvider) =>
            {
                return serviceProvider.GetService<NorraviaAuthenticationServicesConfigs>();
            });

            services.AddSingleton<IAccessControlConfigProvider>((serviceProvider) =>
            {
                return serviceProvider.GetService<NorraviaAuthenticationServicesConfigs>();
            });

            services.AddSingleton<FingerPrintServiceConfig>((serviceProvider) =>
            {
                // Reads the FingerPrintServiceConfig property once, at first resolve; that value
                // is then kept as a singleton, so later changes to the property are not seen by
                // consumers.
                return serviceProvider.GetService<NorraviaAuthenticationServicesConfigs>().FingerPrintServiceConfig;
            });

            // Method group used as the factory, so CreateProductParameterCommandConfig receives
            // the root provider and runs once on first resolve.
            services.AddSingleton<ProductParameterCommandsConfig>(CreateProductParameterCommandConfig);

            // Passed as a ready instance, so this config object, with its zoom levels and default
            // location, exists from registration time.
            services.AddSingleton<TariffPointSelectionViewModelConfig>(new TariffPointSelectionViewModelConfig
            {
                StartZoom = 8.0f,
                StationZoom = 15.0f,
                HideMarkerZoomLevel = 13.45f,
                DefaultLocation = new LatLngLocation(52.520008, 13.404954)
            });

            services.AddSingleton<NorraviaSSOErrorHandler, NorraviaSSOErrorHandler>();

            services.AddSingleton<IAppShortCutsProvider, NorraviaShortCutItems>();

            services.AddSingleton<ICommandStatusConfig>((_) =>
            {
                // Animation names are resource identifiers looked up by the consumers; the two
                // duration values are passed through unchanged.
                return new CommandStatusConfig
                {
                    LoadingAnimationName = "LoadingAnimation",
                    LoadingAnimationDarkName = "LoadingAnimationDark",
                    DoneAnimationName = "Checkmark",
                    StatusWaitingAnimationDuration = 1000,
                    StatusWaitingImageDuration = 1000,
                };
            });

            services.AddSingleton<ISessionLoader, NorraviaSessionLoader>();

            // Receives the same featureFlags instance that was registered above, so ticketing
            // setup and runtime consumers agree on flag values.
            NorraviaTicketingServiceInitialization.InitializeTicketingService(services, featureFlags);

            // NotificationHelper

            services.AddSingleton<INotificationHelper, NorraviaNotificationHelper>();

            // TicketHistory Initialization

            services.AddSingleton<TicketHistoryServiceConfig>((_) =>
            {
                return new TicketHistoryServiceConfig
                {
                    MinimumRequestDate = new System.DateTime(2018, 1, 1),
                };
            });

            // WebViewTask Initialization

            services.AddSingleton<WebViewTaskConfig>((_) =>
            {
                return new WebViewTaskConfig
                {
                    RedirectSuccessfullScheme = "stsbvgappredirectsuccessfull",
                    RedirectErrorScheme = "stsbvgappredirecterror",
                };
            });

            // Payments Initialization

            services.AddSingleton<IVASInvoicePaymentProvider, VASInvoicePaymentProviderApp>();

            // No explicit service type: the registered type is inferred from the factory's return
            // type. The language is chosen once, at first resolve: German when the system language
            // is German, English for every other language, so a Spanish device gets English texts.
            services.AddSingleton(serviceProvider =>
                {
                    return NorraviaLogPayConfig.GetNorraviaLogPayTextConfig(
                        serviceProvider.GetService<ISystemInfoHelper>().GetLanguage() == LanguageId.German ? Language.German : Language.English);
                }
            );
            // Registered after its text config, though registration order does not matter for
            // resolving distinct service types.
            services.AddSingleton<ILogPayPaymentProvider, LogPayPaymentProviderApp>();


            // Maps the base config type to the app subclass, so consumers asking for the base type
            // get the app's values.
            services.AddSingleton<BraintreePaymentsConfig, NorraviaBraintreePaymentsConfig>();

            // Another inferred-type registration: the service type is whatever
            // GetNorraviaKlarnaTextConfig returns.
            services.AddSingleton(serviceProvider =>
            {
                return NorraviaKlarnaConfig.GetNorraviaKlarnaTextConfig();
            });
            services.AddSingleton<IKlarnaPaymentProvider, KlarnaPaymentProviderApp>();

            services.AddSingleton<PurchaseCommandConfig>((_) =>
            {
                // Supplies the app's text for the bad connection error shown by purchase commands.
                return new PurchaseCommandConfig
                {
                    BadInternetConnectionErrorText = NorraviaText.USE_OUR_WLAN_INFO
                };
            });


            // Ticket List

            services.AddSingleton<SingleTicketHistoryViewModelConfig>((_) =>
            {
                // Default config with no overrides, registered so consumers can resolve it.
                return new SingleTicketHistoryViewModelConfig();
            });

            // ProductDisplay APP

            services.AddSingleton<ProductDisplayViewModelConfig>((_) =>
            {
                // Buy, cart and ticket plus/minus buttons all get their colors from two shared
                // color models, the buy action and the add-to-cart action.
                return new ProductDisplayViewModelConfig
                {
                    BuyButtonColors = ButtonColorsModel.BUY_ACTION,
                    CartButtonColors = ButtonColorsModel.ADD_TO_CART_ACTION,
                    BuyButtonColorsRelational = ButtonColorsModel.BUY_ACTION,
                    CartButtonColorsRelational = ButtonColorsModel.ADD_TO_CART_ACTION,
                    TicketPlusColors = ButtonColorsModel.BUY_ACTION,
                    TicketMinusColors = ButtonColorsModel.BUY_ACTION,
                };
            });

            // ViewModels

            services.AddSingleton<ITicketHistoryViewModel, NorraviaTicketHistoryViewModel>();

            // UserTracker

            services.AddSingleton<IUserTrackerHelper, NorraviaUserTrackerHelper>();

            // Registers the app's handler for tracked commands, alongside the shared
            // CommandTracker singleton registered next.
            services.AddSingleton<ICommandTrackerAction, NorraviaUserTrackerCommandHandler>();

            services.AddSingleton<ICommandTracker, CommandTracker>();

            services.AddSingleton<IUserTrackerPageAssociation, NorraviaUserTrackerPageAssociation>();

            // Bundle tickets and ticket history each get one shared store or service for the whole
            // app.
            services.AddSingleton<IBundleTicketStore, BundleTicketStore>();

            services.AddSingleton<ITicketHistoryService, TicketHistoryService>();

            // norravia wallet
            services.AddSingleton<TabViewModelConfig>((_) =>
            {
                return GetWalletViewModelConfig();
            });
            services.AddSingleton<INorraviaWalletViewModel, NorraviaWalletViewModel>();
            // Forwards to the INorraviaWalletViewModel singleton, so both interfaces share one
            // wallet instance and its state.
            services.AddSingleton<IWalletViewModel>((serviceProvider) =>
            {
                return serviceProvider.GetService<INorraviaWalletViewModel>();
            });
            // Casts the shared wallet singleton with as, so ITicketStore resolves to that same
            // wallet instance, or to null if it does not implement ITicketStore.
            services.AddSingleton<ITicketStore>((serviceProvider) =>
            {
                return serviceProvider.GetService<IWalletViewModel>() as ITicketStore;
            });

            // internal ticket overview
            services.AddSingleton<ITicketShopViewModel, TicketShopViewModel>();
            // The same pattern for the shop: IRecentTicketStore is the shop singleton cast with
            // as, and null if the shop does not implement it.
            services.AddSingleton<IRecentTicketStore>((serviceProvider) =>
            {
                return serviceProvider.GetService<ITicketShopViewModel>() as IRecentTicketStore;
            });

            //Checkout

            services.AddSingleton<ICheckOutPaymentHelper, CheckOutPaymentHelper>();

            // The checkout helper config is bound to the app subclass; CheckOutHelper, registered
            // next, is resolved with whatever it depends on.
            services.AddSingleton<CheckOutHelperConfig, NorraviaCheckOutHelperConfig>();

            services.AddSingleton<ICheckOutHelper, CheckOutHelper>();

            // Enquiry

            services.AddSingleton<ICommonEnquiryInitializationConfig, DefaultCommonEnquiryInitializationConfig>();
            // The two app-specific enquiry services are added, then the shared enquiry
            // initialization registers the common parts.
            services.AddSingleton<IEnquiryDeepLinkService, NorraviaEnquiryDeepLinkService>();

            CommonEnquiryInitialization.Initialize(services);

            services.AddSingleton<IMyAppViewModel, MyNorraviaViewModel>();

            // Registered under its concrete type so the IMainViewModel factory below can fetch the
            // same singleton and fill its tabs.
            services.AddSingleton<MainViewModel, MainViewModel>();
            // Runs once, on the first IMainViewModel resolve, so tabs are added only once.
            // Resolving MainViewModel directly before that gives the same object, but with no tabs
            // yet.
            services.AddSingleton<IMainViewModel>((serviceProvider) =>
            {
                var vm = serviceProvider.GetService<MainViewModel>();
                var walletVm = serviceProvider.GetService<IWalletViewModel>();
                var shopVm = serviceProvider.GetService<ITicketShopViewModel>();
                var myNorraviaVm = serviceProvider.GetService<IMyAppViewModel>();
                // The order of these Add calls fixes the tab positions: wallet at 0, shop at 1,
                // account at 2.
                vm.Tabs.Add(walletVm);
                vm.Tabs.Add(shopVm);
                vm.Tabs.Add(myNorraviaVm);
                // Index 1 is the shop, the second tab added above, so the app opens on the ticket
                // shop.
                vm.CurrentTabIndex = 1;

                return vm;
            });

            // Onboarding
            // First onboarding
            services.AddTransient<IFirstOnboardingViewModel, FirstOnboardingViewModel>();
            // Second onboarding
            services.AddTransient<ISecondOnboardingViewModel, SecondOnboardingViewModel>();
            // Third onboarding
            services.AddTransient<IThirdOnboardingViewModel, ThirdOnboardingViewModel>();

            // Tracking Consent
            services.AddTransient<INorraviaTrackingConsentViewModel, NorraviaTrackingConsentViewModel>();

            // WebView Og
            services.AddTransient<INorraviaWebViewWithRedirectModel , NorraviaWebViewWithRedirectModel>();

            // About
            services.AddTransient<INorraviaAboutViewModel, NorraviaAboutViewModel>();

            // Imprint
            services.AddTransient<INorraviaImprintViewModel, NorraviaImprintViewModel>();

            // App Clip Upgrade
            services.AddTransient<INorraviaAppClipUpgradeViewModel, NorraviaAppClipUpgradeViewModel>();

            // Help
            services.AddTransient<INorraviaHelpViewModel, NorraviaHelpViewModel>();

            // My Account Login
            services.AddTransient<INorraviaLoginViewModel, NorraviaLoginViewModel>();

            // My Account Registration
            services.AddTransient<INorraviaLoginRegistrationViewModel, NorraviaLoginRegistrationViewModel>();

            // Registration
            services.AddTransient<INorraviaRegistrationViewModel, NorraviaRegistrationViewModel>();

            // Guest CheckOut Login
            services.AddTransient<INorraviaGuestCheckOutLoginViewModel, NorraviaGuestCheckOutLoginViewModel>();

            // Guest CheckOut Follow Up VM
            services.AddTransient<INorraviaGuestCheckOutOverviewFollowUpViewModel, NorraviaGuestCheckOutOverviewFollowUpViewModel>();

            // Registration Follow Up VM
            services.AddTransient<INorraviaRegistrationFollowUpViewModel, NorraviaRegistrationFollowUpViewModel>();

            // Guest Login
            services.AddTransient<INorraviaGuestCheckOutLoginViewModel, NorraviaGuestCheckOutLoginViewModel>();

            // My Account GuestCheckOut Login

            services.AddTransient<INorraviaGuestCheckOutLoginViewModel, NorraviaGuestCheckOutLoginViewModel>();

            // Ticket History
            services.AddTransient<INorraviaTicketHistoryViewModel, NorraviaTicketHistoryViewModel>();

            //Force Update
            services.AddTransient<INorraviaForceAppUpdateViewModel, NorraviaForceAppUpdateViewModel>();

            // About
            services.AddTransient<IAboutViewModel, NorraviaAboutViewModel>();

            // Imprint
            services.AddTransient<IImprintViewModel, NorraviaImprintViewModel>();

            // ForceAppUpdate
            services.AddTransient<IForceAppUpdateViewModel, NorraviaForceAppUpdateViewModel>();

            // My Profile
            services.AddTransient<IMyProfileViewModel, NorraviaMyProfileViewModel>();

            // Price Level
            services.AddTransient<IPriceLevelViewModel, NorraviaPriceLevelViewModel>();

            // Ticket History
            services.AddTransient<ITicketHistoryViewModel, NorraviaTicketHistoryViewModel>();

            // Settings
            services.AddTransient<ISettingsViewModel, NorraviaSettingsViewModel>();

            // Tariff Point Selection
            services.AddTransient<ITariffPointSelectionViewModel, NorraviaTariffPointSelectionViewModel>();
            // One implementation type backs the general, start and destination selection
            // interfaces. Each is transient, so every resolve builds a separate instance.
            services.AddTransient<IStartTariffPointSelectionViewModel, NorraviaTariffPointSelectionViewModel>();
            services.AddTransient<IDestinationTariffPointSelectionViewModel, NorraviaTariffPointSelectionViewModel>();

            // My Account Login
            services.AddTransient<ILoginViewModel, NorraviaLoginViewModel>();

            // My Account Login Registration
            services.AddTransient<ILoginRegistrationViewModel, NorraviaLoginRegistrationViewModel>();

            // My Account Registration
            services.AddTransient<IRegistrationViewModel, NorraviaRegistrationViewModel>();

            // Settings
            services.AddTransient<ISettingsViewModel, NorraviaSettingsViewModel>();
        }

        /// <summary>
        /// Builds delegates instead of view models, so each price level or tariff point screen gets
        /// a fresh instance when it opens. Both delegates capture the root provider passed in here.
        /// </summary>
        private static ProductParameterCommandsConfig CreateProductParameterCommandConfig(
            IServiceProvider serviceProvider)
        {
            return new ProductParameterCommandsConfig
            {
                DisplayPriceLevelsAsListSelection = false,
                PriceLevelViewModel = (productParameter, productItem, parameterValuesList, limitedPriceLevels) =>
                {
                    // IPriceLevelViewModel is registered as transient, so each call of this
                    // delegate gets a new instance. Setup runs before the view model is returned,
                    // so callers receive it ready for use.
                    var priceLevelViewModel = serviceProvider.GetService<IPriceLevelViewModel>();
                    priceLevelViewModel.Setup(productParameter, productItem, parameterValuesList, limitedPriceLevels);
                    return priceLevelViewModel;
                },
                TariffPointSelectionViewModel = (productParameter, filterStations) =>
                {
                    // Same pattern: a new transient selection view model is set up with the
                    // parameter and the station filter before it is returned.
                    var tariffPointSelectionViewModel = serviceProvider.GetService<ITariffPointSelectionViewModel>();
                    tariffPointSelectionViewModel.Setup(productParameter, filterStations);
                    return tariffPointSelectionViewModel;
                }
            };
        }

        /// <summary>
        /// The wallet tab's active and inactive icons are the navbar wallet images that
        /// SetupCommonTintableImages marks tintable.
        /// </summary>
        private static TabViewModelConfig GetWalletViewModelConfig()
        {
            return new TabViewModelConfig
            {
                TabIconActiveImage = CommonImageRessource.ICON_NAVBAR_WALLET_ACTIVE,
                TabIconInactiveImage = CommonImageRessource.ICON_NAVBAR_WALLET,
                TabText = Module.Ticketing.Text.WALLET_TITLE
            };
        }

        /// <summary>
        /// Builds the web API environment with one server path per target, then hands it to the
        /// shared CreateVasWebApi together with the caller's HttpClient.
        /// </summary>
        private static void WebApiInitialization(ICoreApp coreApp, IServiceCollection services, HttpClient httpClient)
        {
            var environment = new VasWebApiEnvironment
            {
                LanguageId = "de-De",
                VersionId = "v0.1",

                ServerPathDevLocalMachine = "https://app-dev.example:8086/NORRAVIA-WebApi",

                ServerPathDev = "https://app-dev.example:8085",
                ServerPathTest = "https://norravia-app-hosting.example:4443",

                ServerPathNonWSTest = "https://norravia-nwsrt-hosting.example:4443",
                ServerPathProd = "https://norravia-app-hosting.example:443",
                ServerPathNonWSProd = "https://norravia-nwsrt-hosting.example:443",
                UseNonWSForStaticContent = true
            };

            // Adds relative endpoint paths to the ServerPathsNonWS collection, which the
            // environment keeps separate from the main server paths. AddRange requires that
            // collection to exist already on a new VasWebApiEnvironment.
            environment.ServerPathsNonWS.AddRange(
                new List<string>
                {
                    "Information/FeatureFlags",
                    "Information/LoadCustomerNotifications",
                    "Information/GetServerTime",
                    "Information/GetMinimumVersion",
                    "Connectivity/check.json",
                    "Legal/GetContent",
                    "Legal/GetInfo",
                    "CustomerNotifications/CustomerNotification.json",
                    "Version/Supported"
                }
            );

            CommonInitialization.CreateVasWebApi(coreApp, services, environment, httpClient);
        }

        /// <summary>
        /// Needs a built provider and a presenter whose main view model already has its sub view
        /// models. If none of them implements IMyAppViewModel, the method returns without doing
        /// anything.
        /// </summary>
        public static async Task ExternalLoginActionAsync(ICoreApp coreApp,
            Ralranor.App.Module.Ticketing.Contracts.User.ICredentials credentials, bool resetPin = false,
            bool isAppClipUpgrade = false)
        {
            // Matches by interface type on the runtime type and takes the first such sub view
            // model.
            var myNorravia = coreApp.GetService<IPresenter>().MainViewModel.SubViewModels.FirstOrDefault(vm =>
                vm.GetType().GetInterfaces().Any(iFace => iFace == typeof(IMyAppViewModel)));

            if (myNorravia is IMyAppViewModel myNorraviaVm)
            {
                // Open dialogs are dismissed and awaited before the login starts.
                await coreApp.GetService<IPresenter>().DismissAllDialogsAsync();

                // A new transient login view model is resolved for this call. Its success callback
                // awaits LoginSuccessful on the account view model found above, and it is given an
                // empty second argument.
                var loginVM = coreApp.GetService<INorraviaLoginViewModel>();
                loginVM.Setup(async () => { await myNorraviaVm.LoginSuccessful(); }, "");
                await loginVM.ExecuteLoginAsync(credentials, resetPin, isAppClipUpgrade);
            }
        }

        /// <summary>
        /// Changes static, shared image resources, so the flags hold for every later use of these
        /// icons in the process, not only for this app's registrations.
        /// </summary>
        private static void SetupCommonTintableImages()
        {
            CommonImageRessource.ICON_ACTIVATION.IsTintable = true;
            CommonImageRessource.ICON_ACTIVATION_INACTIVE.IsTintable = true;
            CommonImageRessource.ICON_NAVBAR_SHOP.IsTintable = true;
            CommonImageRessource.ICON_NAVBAR_SHOP_ACTIVE.IsTintable = true;
            CommonImageRessource.ICON_NAVBAR_WALLET.IsTintable = true;
            CommonImageRessource.ICON_NAVBAR_WALLET_ACTIVE.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_LOCATE.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_START.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_START_INACTIVE.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_STARTDATE.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_STARTDATE_INACTIVE.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_TIME.IsTintable = true;
            CommonImageRessource.ICON_PARAMTYPE_USER.IsTintable = true;
            CommonImageRessource.ICON_SETTINGS_ABOUT.IsTintable = true;
            CommonImageRessource.ICON_SETTINGS_HELP.IsTintable = true;
            CommonImageRessource.ICON_SETTINGS_NOTIFICATIONS.IsTintable = true;
            CommonImageRessource.ICON_SETTINGS_PROFILE.IsTintable = true;
            CommonImageRessource.ICON_SETTINGS_SETTINGS.IsTintable = true;
            CommonImageRessource.ICON_TICKET_3DOTS.IsTintable = true;
        }
    }
}
