/*
 * Registers the brand's services, settings and screens in the dependency-injection container, then
 * binds the operator-specific configuration once the container exists. The two Initialize
 * overloads must run in that order. The IServiceCollection overload adds the registrations, and
 * many of them are factories that read the static Config when first resolved. The IAppContext
 * overload stores Config, points the web API at the operator's servers and starts optional
 * check-in services. The static helpers build fixed view-model configs and map a backend system or
 * an operator and target system to check-in URLs, sign-in client IDs and token endpoints.
 */
using System;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.CompileTimeSettings;
using Ralranor.App.Common.Enquiry;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.Utilities;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPayApp;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Services;
using Ralranor.App.Dordalio.Strategy;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Dordalio.ViewModels;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.TravelEnquiry;
using Ralranor.Api.Core.Utilities;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Services.AuthenticationServices;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Core.WebView;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Settings;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.Dordalio.Commands;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using System.Collections.Generic;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using IRegistrationViewModel = Ralranor.App.Common.ViewModels.LoginAndRegistration.IRegistrationViewModel;

namespace Ralranor.App.Dordalio.Settings
{
	/// <summary>
	/// Every member is static, so Config, _app and CurrentType are shared by the whole process, and
	/// a second call to either Initialize overwrites what the first one stored.
	/// </summary>
	public class DordalioCommonInitialization
	{
		/// <summary>
		/// The per-operator server paths below repeat these bases followed by the operator's path
		/// part, for example BaseTestPath plus "pririto" gives the test address for that operator.
		/// </summary>
		public const string BaseDevPath   = "https://app-dev.vendor.example:8082/";

		/// <summary>
		/// Same host as the production base but on port 4443; the per-operator test paths in
		/// WebApiInitialization start with this text.
		/// </summary>
		public const string BaseTestPath  = "https://shop-hosting.vendor.example:4443/api/";

		/// <summary>
		/// Port 443, the default HTTPS port; the per-operator production paths in
		/// WebApiInitialization start with this text.
		/// </summary>
		public const string BaseProdPath  = "https://shop-hosting.vendor.example:443/api/";

		/// <summary>
		/// Pririto, Jalsavio and Valravel pass their part to
		/// CompileTimeSettings.DevLocalMachineServerPath for the local-machine address; their other
		/// addresses spell the part out inside the literal strings.
		/// </summary>
		public const string PriritoPathPart = "pririto";
		public const string JalsavioPathPart = "jalsavio";
		public const string ValravelPathPart = "valravel";
		public const string BralazaPathPart = "bralaza";
		public const string LormezaPathPart = "lormeza";

		/// <summary>
		/// Set with Config by Initialize(app, config); the registrations that read Config fail
		/// with a null reference when they resolve before it.
		/// </summary>
		static IAppContext                      _app;
		public static DordalioCommonInitializationConfig Config;

		/// <summary>
		/// Written at the start of every WebApiInitialization call, before the switch, so it
		/// already holds the new type even when that call then throws for an unknown type.
		/// </summary>
		public static TransportationCompanyType CurrentType;

		/// <summary>
		/// The brand's registration, made while the container is built, after CommonInitialization:
		/// its web API, services, settings and screens. What differs between the operators comes from
		/// the DordalioCommonInitializationConfig that Initialize(app, config) hands in once the
		/// container is built; the registrations that read it resolve only after that.
		/// </summary>
		public static void Initialize(ICoreApp coreApp, IServiceCollection services, HttpClient httpClient)
		{
			// Runs first and at registration time, setting flags on shared static image objects,
			// so the flags are in place before any screen that draws these images is built.
			SetupCommonTintableImages();

			// The operator's server paths are set on this environment by WebApiInitialization.
			CommonInitialization.CreateVasWebApi(coreApp, services, new VasWebApiEnvironment { LanguageId = "de-De", VersionId = "v0.1" }, httpClient);

			// Runs when the app starts; a later registration of IAppStartCommand would win a
			// single resolve with this container.
			services.AddSingleton<IAppStartCommand, DordalioAppStartCommand>();
			services.AddSingleton<IFonts, DordalioFonts>();
			// Guest check-out is on, as the brand's check-out offers the pseudonymous purchase; the
			// station monitor, as its starting-screen list and tabs offer it; the station monitor's and
			// the enquiry's favourites, as the brand gives both their star images.
			services.AddSingleton<IFeatureFlags>(_ => new DordalioFeatureFlags
			{
				HasGuestCheckout = true,
				HasStationMonitor = true,
				HasStationMonitorFavourites = true,
				HasEnquiryFavourites = true,
				HasCiboNrw = Config.HasCiboNrw,
				HasCiboForceCheckOut = Config.HasCiboForceCheckOut
			});
			// The instance is created here, while registering, rather than on first resolve,
			// unlike the factory registrations around it.
			services.AddSingleton(new DordalioLogoConfig());

			// The operator's parts of the configuration.
			services.AddSingleton<ITicketItemHelper>(_ => Config.TicketItemHelper());
			// These factories run on the first resolve of a singleton and only once per container,
			// so the helpers returned by Config are shared for the app's lifetime.
			services.AddSingleton<ILoginHelper>(_ => Config.LoginHelper());
			// LoginStrategy is read as a property, not called, so the container hands out whatever
			// instance Config carries at first resolve.
			services.AddSingleton<ILoginStrategy>(_ => Config.LoginStrategy);
			services.AddSingleton<CheckOutHelperConfig>(_ => Config.CheckOutHelperConfig());
			services.AddSingleton<IMyAppViewModel>(_ => Config.MyAppVm());
			// Transient, so RegistrationVm() is called again on every resolve and each
			// registration screen gets a fresh view model.
			services.AddTransient<IRegistrationViewModel>(_ => Config.RegistrationVm());
			// Registered under the static type of the TicketHistoryServiceConfig property, which
			// is the type consumers must ask for.
			services.AddSingleton(_ => Config.TicketHistoryServiceConfig);
			// Copies the two redirect schemes from Config into one singleton when it is first
			// resolved; later changes to Config do not reach it.
			services.AddSingleton(_ => new WebViewTaskConfig
			{
				RedirectSuccessfullScheme = Config.WebViewTaskRedirectSuccessfulScheme,
				RedirectErrorScheme = Config.WebViewTaskRedirectErrorScheme
			});

			// Products, purchase and payment
			services.AddSingleton(serviceProvider => DordalioProductServiceInitialization.GetProductServiceConfig(serviceProvider.GetService<IAppContext>()));
			// The extension is built on first resolve and registered under the return type of
			// GetProductServiceExtension.
			services.AddSingleton(_ => DordalioProductServiceInitialization.GetProductServiceExtension());
			// The IAppContext is resolved once and captured in the config's factory lambda, which
			// uses it each time a tariff-point selection is opened.
			services.AddSingleton(serviceProvider => CreateProductParameterCommandConfig(serviceProvider.GetService<IAppContext>()));
			// GetTariffPointSelectionConfig() runs now, while registering, and that one instance
			// is what CreateProductParameterCommandConfig's lambda later resolves.
			services.AddSingleton(GetTariffPointSelectionConfig());
			// Start and destination selection share one class; being transient, each resolve of
			// either interface gets its own instance.
			services.AddTransient<IStartTariffPointSelectionViewModel, DordalioTariffPointSelectionViewModel>();
			services.AddTransient<IDestinationTariffPointSelectionViewModel, DordalioTariffPointSelectionViewModel>();
			// Built now and registered as an instance; the shop view models resolve it by its
			// type.
			services.AddSingleton(GetRelationalTicketShopConfig());
			// The shop tab is one instance (the tab, the favourites and the product dialog read its
			// relation); opened as a dialog, each caller gets its own.
			services.AddSingleton<IRelationalTicketShopViewModel, RelationalTicketShopViewModel>();
			services.AddTransient<IModalRelationalTicketShopViewModel, RelationalTicketShopViewModel>();
			// Registered with default property values only.
			services.AddSingleton(new PurchaseCommandConfig());
			// The list holds one file name and the title is a text key; the PDF view takes its
			// files and heading from this config.
			services.AddSingleton(new PdfViewConfig { PdfFileNames = new List<string> { "Liniennetzplan" }, Title = Text.TEXT_LINE_NETWORK_PLAN });
			// The payment registrations follow; each is a singleton, so provider state lasts for
			// the app's lifetime.
			services.AddSingleton<IPayMethodsStrategy, DordalioPayMethodsStrategy>();
			services.AddSingleton<IPaymentHelper, DordalioPaymentHelper>();
			services.AddSingleton<ILogPayPaymentProvider, LogPayPaymentProviderApp>();
			// The text config is built on first resolve with the app context, so the app context
			// must already be registered.
			services.AddSingleton(serviceProvider => DordalioLogPayConfigs.GetDordalioLogPayTextConfig(serviceProvider.GetService<IAppContext>()));
			services.AddSingleton<IVASInvoicePaymentProvider, VASInvoicePaymentProvider>();
			// The brand's derived config is registered under the base config type, which is what
			// the matching payment provider asks for.
			services.AddSingleton<BraintreePaymentsConfig, DordalioBraintreePaymentsConfig>();
			services.AddSingleton<ICheckOutPaymentHelper, CheckOutPaymentHelper>();

			// Account, sign-in and legal texts
			services.AddSingleton<IAccountService, DordalioAccountService>();
			// The brand's derived user-service config is registered under the base type
			// UserServiceConfig.
			services.AddSingleton<UserServiceConfig, DordalioUserServiceConfig>();
			services.AddSingleton<ITermsHelper, DordalioTermsHelper>();
			// This one singleton backs the next three registrations, so the PIN provider, the
			// access-control provider and the fingerprint config all come from the same instance.
			services.AddSingleton<DordalioAuthenticationServicesConfigs>();
			services.AddSingleton<IPinServiceConfigProvider>(serviceProvider => serviceProvider.GetService<DordalioAuthenticationServicesConfigs>());
			services.AddSingleton<IAccessControlConfigProvider>(serviceProvider => serviceProvider.GetService<DordalioAuthenticationServicesConfigs>());
			// The fingerprint config is read from that instance once, at first resolve, and then
			// cached as its own singleton.
			services.AddSingleton(serviceProvider => serviceProvider.GetService<DordalioAuthenticationServicesConfigs>().WtaFingerPrintServiceConfig);

			// Wallet and ticket history
			services.AddSingleton(GetWalletViewModelConfig());
			services.AddSingleton(new SingleTicketHistoryViewModelConfig());
			services.AddSingleton<EntitlementContainerConfig, DordalioEntitlementContainerConfig>();
			// The bundle ticket store and the ticket history service are each one instance shared
			// by every consumer.
			services.AddSingleton<IBundleTicketStore, BundleTicketStore>();
			services.AddSingleton<ITicketHistoryService, DordalioTicketHistoryService>();
			services.AddSingleton<DordalioWalletViewModel>();
			// Registered as a singleton by its concrete type, while ITicketHistoryViewModel below
			// is transient for the same class, so the two ways of resolving give different
			// instances.
			services.AddSingleton<DordalioTicketHistoryViewModel>();
			services.AddSingleton<DordalioFullWalletViewModel>();
			// The full wallet singleton is also the ITicketStore, so the wallet tab and every
			// ticket-store user work on the same object.
			services.AddSingleton<ITicketStore>(serviceProvider => serviceProvider.GetService<DordalioFullWalletViewModel>());

			// Journey planning
			services.AddSingleton<ICommonEnquiryInitializationConfig, DordalioCommonEnquiryInitializationConfig>();
			// Built now as an instance, using the brand's active and inactive star images.
			services.AddSingleton(GetStationMonitorDetailViewModelConfig());
			// The same start and destination icons as the relational shop config, so subscriptions
			// show the same markers.
			services.AddSingleton(new SubscriptionDisplayConfig { StartImage = DordalioImageRessource.ICON_VERBINDUNG_START, DestinationImage = DordalioImageRessource.ICON_VERBINDUNG_ZIEL });
			services.AddSingleton<IRelationSearchService, DordalioRelationSearchService>();
			// The shared journey-planning registrations are added after the brand's own; with this
			// container the later registration of a service type wins a single resolve, so this
			// order matters for any type registered in both places.
			CommonEnquiryInitialization.Initialize(services);

			// Check-in and check-out (Cibo): the service's backend follows the ticket shop's backend
			// system, the production one until a session names another. The service is the stand-in
			// of stubs/PeldaVia, which reaches no backend.
			services.AddSingleton<IPeldaViaService>(serviceProvider =>
			{
				// The service is created only on first resolve of IPeldaViaService, together with
				// its error-handler config.
				var peldaViaService = new PeldaViaService(new DordalioCiboErrorHandlerConfig());
				// Starts on the production address whatever backend is current at that moment.
				peldaViaService.SetupController(CiboBackendUrl(Core.Definitions.BackendSystem.Production));
				// The handler is attached only at first resolve, so backend changes raised earlier
				// are not seen; an unknown BackendSystem makes CiboBackendUrl throw inside the
				// handler.
				serviceProvider.GetService<IEventService>().OnBackendSystemChanged += (sender, args) => peldaViaService.SetupController(CiboBackendUrl(args.BackendSystem));
				return peldaViaService;
			});
			services.AddSingleton<IRalranorCiboService, DordalioCiboService>();
			services.AddSingleton<DordalioCiboLoginService>();
			// Resolved eagerly by the second Initialize when check-in is on, so that it exists
			// from the start rather than when first requested.
			services.AddSingleton<CiboNotificationService>();
			services.AddSingleton<CiboSystemPermissionsHelper>();
			services.AddSingleton<CiboEnquiryHelper>();
			// One check-in view model, shared by the main tab list and any other consumer.
			services.AddSingleton<DordalioCheckInAndCheckedInViewModel>();

			// The main screen's tabs, in the order the starting-screen setting lists them: journey
			// planning, station monitor, wallet, check-in or ticket shop, My Dordalio.
			services.AddSingleton(serviceProvider =>
			{
				// ActivatorUtilities fills MainViewModel's constructor parameters from the
				// provider, so MainViewModel itself needs no type registration; this factory is
				// its registration.
				var vm = ActivatorUtilities.CreateInstance<MainViewModel>(serviceProvider);
				// The registered IFeatureFlags must be a DordalioFeatureFlags, as the factory
				// above makes it; the as-cast would otherwise give null.
				var featureFlags = serviceProvider.GetService<IFeatureFlags>() as DordalioFeatureFlags;
				vm.Tabs.Add(serviceProvider.GetService<IDefaultEnquiryViewModel>());
				// The flags factory sets HasStationMonitor to true, so with these registrations
				// this tab is always added.
				if (featureFlags.HasStationMonitor)
				{
					vm.Tabs.Add(serviceProvider.GetService<IBaseStationMonitorViewModel>());
				}
				vm.Tabs.Add(serviceProvider.GetService<DordalioFullWalletViewModel>());
				// Check-in takes the shop's place. With HasCiboNrw false the tabs are enquiry,
				// station monitor, wallet, shop and My app, which is five; with it true the
				// check-in tab replaces the shop tab, still five.
				if (featureFlags.HasCiboNrw)
				{
					vm.Tabs.Add(serviceProvider.GetService<DordalioCheckInAndCheckedInViewModel>());
				}
				else if (serviceProvider.GetService<IRelationalTicketShopViewModel>() is IRelationalTicketShopViewModel relationalTicketShop)
				{
					vm.Tabs.Add(relationalTicketShop);
				}
				vm.Tabs.Add(serviceProvider.GetService<IMyAppViewModel>());
				return vm;
			});
			// Forwards to the MainViewModel singleton, so both service types give the same
			// instance with the same tab list.
			services.AddSingleton<IMainViewModel>(serviceProvider => serviceProvider.GetService<MainViewModel>());

			// Screens
			services.AddTransient<ISettingsViewModel, DordalioSettingsViewModel>();
			services.AddTransient<IAboutViewModel, DordalioAboutViewModel>();
			services.AddTransient<IImprintViewModel, DordalioImprintViewModel>();
			services.AddTransient<IHelpViewModel, DordalioHelpViewModel>();
			services.AddTransient<IMyProfileViewModel, DordalioMyProfileViewModel>();
			services.AddTransient<IPayMethodsViewModel, DordalioPayMethodsViewModel>();
			services.AddTransient<IShoppingCartViewModel, DordalioShoppingCartViewModel>();
			services.AddTransient<ITicketHistoryViewModel, DordalioTicketHistoryViewModel>();
			services.AddTransient<ISingleTicketHistoryViewModel, DordalioSingleTicketHistoryViewModel>();
			services.AddTransient<ILoginRegistrationViewModel, DordalioLoginRegistrationViewModel>();
		}

		/// <summary>
		/// The operator's settings, handed in once the container is built: the Get...Config helpers
		/// and the registrations above read them, and the web API gets the operator's server paths.
		/// </summary>
		public static void Initialize(IAppContext app, DordalioCommonInitializationConfig config)
		{
			// Called before anything is stored, so if the check throws, Config and _app keep their
			// earlier values.
			config.CheckConfig();
			_app = app;
			// Must be set before IFeatureFlags is resolved below, because that factory reads
			// Config.HasCiboNrw and would throw on a null Config.
			Config = config;
			// Resolves the web API singleton created by CreateVasWebApi and applies the operator's
			// paths to its environment.
			WebApiInitialization(app.Resolve<IVasWebApi>(), config.InitialTransportationCompanyType);
			// The journey planner's icons for transport modes and location types.
			app.Resolve<ITypeConverter>().AddPlatformTypeConverters(new DordalioTypeConverter());
			// With check-in on, the notifications the Cibo service sends are turned into the app's
			// notifications from the start.
			if (app.Resolve<IFeatureFlags>() is DordalioFeatureFlags { HasCiboNrw: true })
			{
				// The service is resolved only for the side effect of creating the singleton; the
				// returned instance is not kept here.
				app.Resolve<CiboNotificationService>();
			}
		}

		/// <summary>
		/// Only the favourite star images are set; every other property keeps its default.
		/// </summary>
		static StationMonitorDetailViewModelConfig GetStationMonitorDetailViewModelConfig()
		{
			return new StationMonitorDetailViewModelConfig
				   {
					   FavouriteActiveImage   = DordalioImageRessource.ICON_STAR_ACTIVE,
					   FavouriteInactiveImage = DordalioImageRessource.ICON_STAR_DEFAULT
				   };
		}

		/// <summary>
		/// Tab, header and hint texts are text keys, resolved in the current language where they
		/// are shown.
		/// </summary>
		static RelationTicketShopViewModelConfig GetRelationalTicketShopConfig()
		{
			// The active and inactive tab icons are the same image, so the tab changes look only
			// through tinting, which SetupCommonTintableImages enables for it. Up to 7 items
			// scroll horizontally, and the deep-link start and destination defaults name the same
			// station.
			return new RelationTicketShopViewModelConfig
				   {
					   FillDestinationWithStartStationAtFirstSelection = true,
					   TabIconActiveImage                              = CommonImageRessource.ICON_NAVBAR_SHOP,
					   TabIconInactiveImage                            = CommonImageRessource.ICON_NAVBAR_SHOP,

					   TabText                        = Text.TICKETINGMODULE_START_TAB_NEW,
					   NoInputText                    = Text.TICKETING_ENTER_STATION,
					   StartStationHeaderText         = Text.TICKETING_START,
					   DestinationStationHeaderText   = Text.TICKETING_DESTINATION,
					   ViaHeaderText                  = Text.TICKETING_VIA,
					   SwapImage                      = DordalioImageRessource.ICON_SWAP,
					   StartImage                     = DordalioImageRessource.ICON_VERBINDUNG_START,
					   DestinationImage               = DordalioImageRessource.ICON_VERBINDUNG_ZIEL,
					   ViaImage                       = DordalioImageRessource.ICON_VIA,
					   MaxNumberItemsForHorizontalScrolling = 7,

					   DeepLinkStartStationId         = "41000-55011",
					   DeepLinkStartStationName       = "Münster Hauptbahnhof",
					   DeepLinkDestinationStationId   = "41000-55011",
					   DeepLinkDestinationStationName = "Münster Hauptbahnhof"
				   };
		}

		/// <summary>
		/// Maps a backend system to the check-in service address. Dev and Local share one address,
		/// and any other value throws ArgumentOutOfRangeException, both here and inside the
		/// backend-change handler.
		/// </summary>
		public static string CiboBackendUrl(Core.Definitions.BackendSystem targetSystem)
		{
			switch (targetSystem)
			{
				case Core.Definitions.BackendSystem.Production:
					return "https://backend11.cibo-nrw.de";
				case Core.Definitions.BackendSystem.Test:
					return "https://backend11-test.cibo-nrw.de";
				case Core.Definitions.BackendSystem.Dev:
				case Core.Definitions.BackendSystem.Local:
					return "https://cibo-test.mentz.net";
				default:
					throw new ArgumentOutOfRangeException(nameof(targetSystem), targetSystem, null);
			}
		}

		/// <summary>
		/// Only these four operator types have sign-in clients here; any other type, Valravel
		/// included, throws ArgumentOutOfRangeException.
		/// </summary>
		public static string IdentityServerClientId(TransportationCompanyType type, TargetSystem targetSystem)
		{
			switch (type)
			{
				case TransportationCompanyType.CalsaNix:
					return targetSystem == TargetSystem.Prod ? "<pririto-prod-client-id>" : "<pririto-test-client-id>";

				case TransportationCompanyType.Jalsavio:
					return targetSystem == TargetSystem.Prod ? "<jalsavio-prod-client-id>" : "<jalsavio-test-client-id>";

				case TransportationCompanyType.Ralvatia:
					return targetSystem == TargetSystem.Prod ? "<lormeza-prod-client-id>" : "<lormeza-test-client-id>";

				case TransportationCompanyType.Bralaza:
					// Bralaza has three outcomes: Prod gives the prod ID, Local or Dev gives the
					// dev ID, and any other target, such as Test, gives the test ID. The other
					// three operators give the test ID for every target other than Prod.
					return targetSystem == TargetSystem.Prod ? "<bralaza-prod-client-id>" : targetSystem != TargetSystem.Local && targetSystem != TargetSystem.Dev ? "<bralaza-test-client-id>" : "<bralaza-dev-client-id>";
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		/// <summary>
		/// Builds the token endpoint per operator and target system with the same branching as
		/// IdentityServerClientId; any other operator type throws ArgumentOutOfRangeException.
		/// </summary>
		public static string IdentityServerPath(TransportationCompanyType type, TargetSystem targetSystem)
		{
			switch (type)
			{
				case TransportationCompanyType.CalsaNix:
					return targetSystem == TargetSystem.Prod
						? "https://shop-hosting.vendor.example:8000/Prod/pririto/Ciboids/connect/token"
						: "https://shop-hosting.vendor.example:8000/Test/pririto/ciboids/connect/token";

				case TransportationCompanyType.Jalsavio:
					return targetSystem == TargetSystem.Prod
						? "https://shop-hosting.vendor.example:8000/Prod/ralmevel/Ciboids/connect/token"
						: "https://shop-hosting.vendor.example:8000/Test/ralmevel/ciboids/connect/token";

				case TransportationCompanyType.Ralvatia:
					return targetSystem == TargetSystem.Prod
						? "https://shop-hosting.vendor.example:8000/Prod/lormeza/Ciboids/connect/token"
						: "https://shop-hosting.vendor.example:8000/Test/lormeza/ciboids/connect/token";

				case TransportationCompanyType.Bralaza:
					return targetSystem == TargetSystem.Prod
						? "https://shop-hosting.vendor.example:8000/Prod/bralaza/ciboids/connect/token"
						: targetSystem != TargetSystem.Local && targetSystem != TargetSystem.Dev ? "https://shop-hosting.vendor.example:8000/Test/bralaza/ciboids/connect/token" : "https://app-dev.vendor.example:8000/Ids/BRALAZA/connect/token";
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		/// <summary>
		/// Each case must set all four server paths, so that whichever environment the web API
		/// later selects has an address for this operator; VAS_SERVER_URL, when set, replaces them.
		/// </summary>
		public static void WebApiInitialization(IVasWebApi webApi, TransportationCompanyType type)
		{
			CurrentType = type;
			
			// Sets the same version the environment received in CreateVasWebApi, so the operator
			// setup does not depend on that earlier value.
			webApi.Environment.VersionId = "v0.1";

			switch (type)
			{

				case TransportationCompanyType.CalsaNix:
					// The local-machine path comes from CompileTimeSettings; the three remaining
					// paths are fixed strings of the form base plus path part.
					webApi.Environment.ServerPathDevLocalMachine = CompileTimeSettings.DevLocalMachineServerPath(PriritoPathPart);
					webApi.Environment.ServerPathDev  = "https://app-dev.vendor.example:8082/pririto";
					webApi.Environment.ServerPathTest = "https://shop-hosting.vendor.example:4443/api/pririto";
					webApi.Environment.ServerPathProd = "https://shop-hosting.vendor.example:443/api/pririto";

					break;

				case TransportationCompanyType.Jalsavio:
					webApi.Environment.ServerPathDevLocalMachine = CompileTimeSettings.DevLocalMachineServerPath(JalsavioPathPart);
					webApi.Environment.ServerPathDev  = "https://app-dev.vendor.example:8082/jalsavio";
					webApi.Environment.ServerPathTest = "https://shop-hosting.vendor.example:4443/api/jalsavio";
					webApi.Environment.ServerPathProd = "https://shop-hosting.vendor.example:443/api/jalsavio";

					break;

				case TransportationCompanyType.Valravel:
					webApi.Environment.ServerPathDevLocalMachine = CompileTimeSettings.DevLocalMachineServerPath(ValravelPathPart);
					webApi.Environment.ServerPathDev  = "https://app-dev.vendor.example:8082/valravel";
					webApi.Environment.ServerPathTest = "https://shop-hosting.vendor.example:4443/api/valravel";
					webApi.Environment.ServerPathProd = "https://shop-hosting.vendor.example:443/api/valravel";

					break;

				case TransportationCompanyType.Bralaza:
					// Bralaza uses a fixed host and port for the local-machine path instead of
					// deriving it from CompileTimeSettings like the other operators.
					webApi.Environment.ServerPathDevLocalMachine = "https://app-dev.vendor.example:8086/BRALAZA-WebApi";
					webApi.Environment.ServerPathDev  = "https://app-dev.vendor.example:8082/bralaza";
					webApi.Environment.ServerPathTest = "https://shop-hosting.vendor.example:4443/api/bralaza";
					webApi.Environment.ServerPathProd = "https://shop-hosting.vendor.example:443/api/bralaza";
					break;
				
				case TransportationCompanyType.Ralvatia:
					// This case passes a literal to DevLocalMachineServerPath rather than one of
					// the path-part constants.
					webApi.Environment.ServerPathDevLocalMachine = CompileTimeSettings.DevLocalMachineServerPath("ralvatia");
					webApi.Environment.ServerPathDev  = "https://app-dev.vendor.example:8082/lormeza";
					webApi.Environment.ServerPathTest = "https://shop-hosting.vendor.example:4443/api/lormeza";
					webApi.Environment.ServerPathProd = "https://shop-hosting.vendor.example:443/api/lormeza";
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}

			// VAS_SERVER_URL, which CreateVasWebApi put in every path, stays in force over the
			// operator's paths.
			var serverUrl = Environment.GetEnvironmentVariable("VAS_SERVER_URL")?.TrimEnd('/');
			if (!string.IsNullOrEmpty(serverUrl))
			{
				// The chained assignments give all four environments the same address, so
				// switching the target system no longer changes the server.
				webApi.Environment.ServerPathDevLocalMachine = webApi.Environment.ServerPathDev = serverUrl;
				webApi.Environment.ServerPathTest = webApi.Environment.ServerPathProd = serverUrl;
			}
		}

		static TariffPointSelectionViewModelConfig GetTariffPointSelectionConfig()
		{
			// The zoom levels and default map centre are passed to each tariff-point selection
			// view model. DefaultLocation takes latitude then longitude, as its type name says.
			return new TariffPointSelectionViewModelConfig
				   {
					   StartZoom = 8,
					   StationZoom = 15,
					   HideMarkerZoomLevel = 13.45f,
					   DefaultLocation = new LatLngLocation(51.960665, 7.626135)
				   };
		}

		/// <summary>
		/// The returned config holds a factory, not a view model; each call builds a new
		/// DordalioTariffPointSelectionViewModel from the product parameter and station filter the
		/// caller passes.
		/// </summary>
		static ProductParameterCommandsConfig CreateProductParameterCommandConfig(IAppContext app)
		{
			return new ProductParameterCommandsConfig
			{
				DisplayPriceLevelsAsListSelection = true,
				TariffPointSelectionViewModel = (productParameter, filterStations) =>
					new DordalioTariffPointSelectionViewModel(app, app.Resolve<TariffPointSelectionViewModelConfig>(), productParameter, filterStations)
			};
		}

		/// <summary>
		/// As with the shop tab, the active and inactive icons are the same image, and the title is
		/// a text key.
		/// </summary>
		static TabViewModelConfig GetWalletViewModelConfig()
		{
			return new TabViewModelConfig
				   {
					   TabIconActiveImage     = CommonImageRessource.ICON_NAVBAR_WALLET,
					   TabIconInactiveImage   = CommonImageRessource.ICON_NAVBAR_WALLET,
					   TabText                = Text.TICKETING_WALLET
				   };
		}

		/// <summary>
		/// Sets IsTintable on 33 shared static image objects so the theme can recolour them; the
		/// flags stay set for the process and are not reset anywhere here.
		/// </summary>
		static void SetupCommonTintableImages()
		{
			CommonImageRessource.ICON_ADD_TO_CART.IsTintable = true;
			CommonImageRessource.ICON_ARROW_DOWN.IsTintable = true;
			CommonImageRessource.ICON_ARROW_LEFT.IsTintable = true;
			CommonImageRessource.ICON_ARROW_RIGHT.IsTintable = true;
			CommonImageRessource.ICON_ARROW_UP.IsTintable = true;
			CommonImageRessource.ICON_CART_DELETE.IsTintable = true;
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
			CommonImageRessource.ICON_NAVBAR_SHOP.IsTintable = true;
			CommonImageRessource.ICON_NAVBAR_SHOP_ACTIVE.IsTintable = true;
			CommonImageRessource.ICON_NAVBAR_WALLET.IsTintable = true;
			CommonImageRessource.ICON_PAYMENTS_METHODS.IsTintable = true;
			CommonImageRessource.ICON_SETTINGS_ABOUT.IsTintable = true;
			CommonImageRessource.ICON_SETTINGS_HELP.IsTintable = true;
			CommonImageRessource.ICON_SETTINGS_NOTIFICATIONS.IsTintable = true;
			CommonImageRessource.ICON_SETTINGS_PROFILE.IsTintable = true;
			CommonImageRessource.ICON_SETTINGS_SETTINGS.IsTintable = true;
			CommonImageRessource.ICON_TICKET_AMOUNT_MINUS.IsTintable = true;
			CommonImageRessource.ICON_TICKET_AMOUNT_PLUS.IsTintable = true;
			CommonImageRessource.ICON_TICKET_HISTORY.IsTintable = true;
			CommonImageRessource.ICON_TICKET_SHAPE_BOTTOM.IsTintable = true;
			CommonImageRessource.ICON_TICKET_SHAPE_TOP.IsTintable = true;
			CommonImageRessource.ICON_TICKETINFO_CLOSE.IsTintable = true;
			CommonImageRessource.ICON_TICKETINFO_OPEN.IsTintable = true;
		}
	}
}
