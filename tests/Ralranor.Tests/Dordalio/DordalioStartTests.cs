/*
 * Starts the brand app the way a platform head would, with its platform services answered by
 * DispatchProxy objects, and walks its flows end to end against the fixture's server. The flows
 * are registration, the start command, relational shop pricing and ordering, the journey planner,
 * the starting-screen choice, connection alerts scheduled as Android jobs, pseudonymous purchase,
 * credit-card registration and the connection rows' tickets. Each test first calls Start, which
 * sets or clears VAS_SERVER_URL, builds a new App over a key-value database in this instance's
 * temp folder and initializes a CoreApp with it. The test then scripts the presenter by setting
 * answers for its members, mostly recording each presented view model and acting on it as a user
 * would. Dispose clears the variable and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.WebView;
using Ralranor.App.Dordalio.Commands;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.ViewModels;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Valravel.Settings;
using Ralranor.App.Valravel.Theme;
using Ralranor.Tests.NorraviaDroid;
using Ralranor.Tests.Sqlite;
using Ralranor.Tests.VasServer;
using Xunit;
using Android.App;
using Android.App.Job;
using Android.Content;
using Ralranor.App.Common;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions;
using Ralranor.App.Common.Enquiry.Droid.Settings;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.Tests.Dordalio
{
    /// <summary>
    /// Valravel, a Dordalio operator, as a head would start it: CommonApp over CoreApp,
    /// CommonInitialization and the brand's registration, then the operator's settings once the
    /// container is built; the platform's own services answer as stubs.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class DordalioStartTests : IClassFixture<VasServerFixture>, IDisposable
    {
        /// <summary>
        /// CommonApp whose platform-facing services are DispatchProxy objects, created per
        /// interface and cached. Each interface therefore resolves to one object, which the tests
        /// can script after the container is built.
        /// </summary>
        private sealed class App : CommonApp
        {
            /// <summary>
            /// Each of these interfaces is registered in OnInitialize as a singleton of its proxy;
            /// the IDatabase proxy is also the one handed to CommonInitialization.
            /// </summary>
            private static readonly Type[] PlatformServices =
            {
                typeof(IListAdapterFactory), typeof(IPlatformService), typeof(IServiceHelper), typeof(IAppStoreHelper),
                typeof(ITimeAndDatePickerService), typeof(IPlatformPermissionHelper), typeof(IScreenBrightnessService),
                typeof(IExternalBrowserService), typeof(IHapticFeedbackService), typeof(ICalendarExport), typeof(IAppReviewHelper),
                typeof(IOpenSourceLicenseProvider), typeof(INotificationService), typeof(IPlatformLocationProvider),
                typeof(IFingerprintService), typeof(IUserTracker), typeof(IBraintreePaymentProvider), typeof(IDatabase), typeof(IExtendedDatabase)
            };

            /// <summary>
            /// Cache behind Platform. Without it an answer set through Presenter would go to a
            /// different proxy than the one registered in the container.
            /// </summary>
            private readonly Dictionary<Type, object> _stubs = new Dictionary<Type, object>();
            private readonly string _databasePath;
            /// <summary>
            /// Exposes the protected Client so that Start can run the brand initialization again
            /// with it.
            /// </summary>
            public HttpClient HttpClient => Client;
            /// <summary>
            /// The same IPresenter proxy that AddPresenter registers, cast so tests can set its
            /// answers and read its calls.
            /// </summary>
            public Stub Presenter => (Stub)Platform(typeof(IPresenter));

            /// <summary>
            /// The lifecycle service handed to the base is itself a proxy.
            /// </summary>
            public App(string databasePath) : base(DispatchProxy.Create<IAppLifecycleService, Stub>())
            {
                _databasePath = databasePath;
                // The texts and product presentation bundled in Norravia's Android head (no head ships them for Dordalio).
                ((Stub)Platform(typeof(IPlatformResourceService))).Answers["GetContent"] = args =>
                {
                    // Maps the request to a bundled file. For arguments ("De", "json") it reads
                    // Resources/raw/resources_de.json under the base directory; a missing file
                    // yields null.
                    var bundled = Path.Combine(AppContext.BaseDirectory, "Resources", "raw", $"resources_{((string)args[0]).ToLowerInvariant()}.{args[1]}");
                    return File.Exists(bundled) ? File.ReadAllBytes(bundled) : null;
                };
            }

            private object Platform(Type type)
            {
                // The interface is known only at run time, so DispatchProxy.Create<T, Stub> is
                // reached by reflection. The arity of 2 with no parameters picks the generic,
                // parameterless overload.
                if (!_stubs.TryGetValue(type, out var stub))
                    _stubs[type] = stub = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, Type.EmptyTypes)
                        .MakeGenericMethod(type, typeof(Stub)).Invoke(null, null);
                return stub;
            }

            /// <summary>
            /// Fixed environment: no binding declarations, light style, German, the brand's
            /// configuration and a key-value database at the path Start chose.
            /// </summary>
            public override string GetBindingDeclaration(object view) => null;
            public override UserInterfaceStyle GetCurrentUserInterfaceStyle() => UserInterfaceStyle.Light;
            protected override LanguageId GetCurrentLanguage() => LanguageId.de;
            protected override IConfiguration CreateConfiguration() => new DordalioConfiguration("Valravel");
            protected override IKeyValueDatabase CreateKeyValueDatabase() => new KeyValueDatabase(new NullAppLog(), _databasePath, new List<JsonConverter>());
            protected override IUIThreadInvoker CreateUIThreadInvoker() => (IUIThreadInvoker)Platform(typeof(IUIThreadInvoker));
            protected override ISystemInfoHelper CreateSystemInfoHelper() => (ISystemInfoHelper)Platform(typeof(ISystemInfoHelper));
            protected override IPlatformResourceService CreateResourceService() => (IPlatformResourceService)Platform(typeof(IPlatformResourceService));
            /// <summary>
            /// Registers the cached presenter proxy, the same object the Presenter property
            /// returns.
            /// </summary>
            protected override void AddPresenter(IServiceCollection services) => services.AddSingleton(typeof(IPresenter), Platform(typeof(IPresenter)));

            protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog)
            {
                // The platform services go into the container first, then the common
                // registrations, then the brand's.
                foreach (var type in PlatformServices)
                    services.AddSingleton(type, Platform(type));
                // Common registration gets the app's own lifecycle, configuration, key-value and
                // resource-cache services, plus the database proxy.
                CommonInitialization.Initialize(coreApp, services, AppLifeCycleService, Configuration, KeyValueDatabase,
                    ResourcesCacheService, (IDatabase)Platform(typeof(IDatabase)));
                ValravelCommonInitialization.Initialize(coreApp, services, Client);
                // As a head registers the enquiry's Android side, and the user grants what is asked.
                CommonEnquiryDroidInitialization.Initialize(services, _ => new AndroidSubscriptionNotificationResources
                {
                    Title = "Delay", MessageFormat = "{0}", IconResourceName = "icon", LargeIconResourceName = "icon", ActivityType = typeof(Activity)
                });
                ((Stub)Platform(typeof(IPlatformPermissionHelper))).Answers["GrantPermission"] = _ => Task.FromResult(new GrantPermissionState(true, false));
            }
        }

        /// <summary>The top screen, whose activity reaches Android's job scheduler.</summary>
        private sealed class HostActivity : Activity, IPlatformView
        {
            /// <summary>
            /// The view members do nothing: dismissing completes at once and unbinding is empty.
            /// The activity is used only for the system services it reaches.
            /// </summary>
            public bool IsDialog { get; set; }
            public Task DismissView(bool triggeredByDismissAllViews = false) => Task.CompletedTask;
            public void UnbindView() { }
        }

        /// <summary>
        /// A folder per test-class instance; the Guid in "N" form has no hyphens. Each test
        /// therefore gets its own database file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-dordalio-" + Guid.NewGuid().ToString("N"));
        private readonly VasServerFixture _server;
        private App _app;

        public DordalioStartTests(VasServerFixture server) => _server = server;

        /// <summary>
        /// Resets the variable so a later test that calls Start without a URL does not reach this
        /// server.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("VAS_SERVER_URL", null);
            // An IOException, for instance while a database file is still open, leaves the folder
            // in place instead of failing the test.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private CoreApp Start(string serverUrl = null)
        {
            // A null URL removes the variable, so the app starts without a server override.
            Environment.SetEnvironmentVariable("VAS_SERVER_URL", serverUrl);
            // Makes the code-page encodings available in addition to UTF-8 and the other built-in
            // encodings.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Directory.CreateDirectory(_folder);
            _app = new App(Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName));
            var coreApp = new CoreApp();
            // The container is built here; the brand's settings are applied only afterwards, with
            // the app and its HttpClient.
            coreApp.InitializeApp(_app, new NullAppLog());
            ValravelCommonInitialization.Initialize(_app, _app.HttpClient);
            return coreApp;
        }

        // The registration resolves the brand's start command and screens; Valravel's settings give
        // the web API its server paths and, without Cibo, a main screen of journey planning, station
        // monitor, wallet, ticket shop and My Dordalio.
        [Fact]
        public void Registration_ResolvesTheStartCommandTheMainScreenAndTheOperatorsSettings()
        {
            // No server is needed, since only registrations and settings are checked.
            var coreApp = Start();

            Assert.IsType<DordalioAppStartCommand>(coreApp.GetService<IAppStartCommand>());
            // CurrentType is static state that the brand initialization sets.
            Assert.Equal(TransportationCompanyType.Valravel, DordalioCommonInitialization.CurrentType);
            // The production path comes from the brand's settings, whatever VAS_SERVER_URL holds.
            Assert.Equal("https://shop-hosting.vendor.example:443/api/valravel", coreApp.GetService<IVasWebApi>().Environment.ServerPathProd);
            Assert.IsType<ValravelFonts>(coreApp.GetService<IFonts>());
            var main = coreApp.GetService<IMainViewModel>();
            // Assert.Collection requires exactly five tabs in this order.
            Assert.Collection(main.Tabs,
                tab => Assert.IsAssignableFrom<IDefaultEnquiryViewModel>(tab),
                tab => Assert.IsAssignableFrom<IBaseStationMonitorViewModel>(tab),
                tab => Assert.IsType<DordalioFullWalletViewModel>(tab),
                tab => Assert.IsAssignableFrom<Ralranor.App.Common.ViewModels.RelationalTicketShop.IRelationalTicketShopViewModel>(tab),
                tab => Assert.IsType<MyDordalioViewModel>(tab));
            // The brand's view models are the ones resolved for the common cart and ticket-history
            // interfaces.
            Assert.IsType<DordalioShoppingCartViewModel>(coreApp.GetService<Ralranor.App.Common.ViewModels.ShoppingCart.IShoppingCartViewModel>());
            Assert.IsType<DordalioSingleTicketHistoryViewModel>(coreApp.GetService<ISingleTicketHistoryViewModel>());
        }

        // With VAS_SERVER_URL set, the start command opens the main screen on the tab chosen in
        // the settings, and the web API speaks to that server.
        [Fact]
        public async Task Start_OpensTheMainScreenOnTheChosenTab_AgainstTheServerSet()
        {
            var coreApp = Start(_server.Url);
            var presented = new List<object>();
            // Records the view model given to PresentMainViewAsync and answers with no
            // presentation.
            _app.Presenter.Answers["PresentMainViewAsync"] = args => { presented.Add(args[0]); return Task.FromResult<IPresentation>(null); };
            // The starting-screen choice is stored before the app starts, so the start command
            // reads it.
            await coreApp.GetService<IKeyValueDatabase>().SetValueAsync(StartingViewModelListSelectionMenuItem.StartingViewModelDbKey,
                new StartingViewModelListItem { StartingViewModel = SelectableStartingViewModel.MyDordalioViewModel });

            await _app.Start();

            // Exactly one main view must be presented, with its current tab index on the My
            // Dordalio tab.
            var main = Assert.IsType<MainViewModel>(Assert.Single(presented));
            Assert.IsType<MyDordalioViewModel>(main.Tabs[main.CurrentTabIndex]);
            Assert.Equal(_server.Url.TrimEnd('/'), coreApp.GetService<IVasWebApi>().Environment.ServerPath);
        }

        // In the relational shop the rider picks a start and a destination station; the shop
        // lists the products the server prices for that relation.
        [Fact]
        public async Task RelationalShop_ListsTheProductsPricedBetweenThePickedStations()
        {
            var coreApp = Start(_server.Url);
            // The first station dialog takes the start and the second the destination; a third
            // would make Dequeue throw.
            var picks = new Queue<Station>(new[] { new Station { Ident = "9000101", Name = "Hauptbahnhof" }, new Station { Ident = "9000305", Name = "Waldsiedlung" } });
            async Task<IPresentation> Pick(object vm)
            {
                // Any dialog other than the tariff-point selection fails the test here.
                await Assert.IsType<DordalioTariffPointSelectionViewModel>(vm).SelectStationCommand.Execute(StationModel.FromStation(picks.Dequeue()));
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Pick(args[0]);
            var shop = coreApp.GetService<IRelationalTicketShopViewModel>();

            await shop.SearchStartPointCommand.Execute();
            await shop.SearchDestinationPointCommand.Execute();

            // Both picks must have reached the shop as start and destination.
            Assert.Equal(("9000101", "9000305"), (shop.StartPoint.Ident, shop.DestinationPoint.Ident));
            // Hauptbahnhof (zone 1) to Waldsiedlung (zone 3): the single ticket in area ABC, the only one holding both.
            var products = shop.AvailableProducts.Cast<IProductDisplayViewModel>().Select(p => (p.ProductItem.GattungId, p.ProductItem.Price)).ToList();
            Assert.Contains(("001-01", 3.90m), products);
        }

        // The relational shop lists the relation's products, its flat tickets too, and a rider
        // signed in with a card buys the single ticket from its row (the billing stand-in's switch on
        // for it, then off): the order names the single ticket and the picked stations.
        [Fact]
        public async Task RelationalShop_ListsTheRelationsFlatTickets_AndOrdersItsSingleTicketAsItself()
        {
            var coreApp = Start(_server.Url);
            // Signs a new user up and logs in, registers a card pay method through the API, then
            // loads the pay methods, so the payment helper knows the card before the purchase.
            var ticketing = coreApp.GetService<ITicketingServiceApp>();
            await ticketing.SignUp(new SignupInformation { Email = "rider@example.com", Password = "Secret12", FirstName = "Rita", LastName = "Rider" });
            await ticketing.Login(new Credentials { Email = "rider@example.com", Password = "Secret12" });
            var api = coreApp.GetService<IVasWebApi>();
            await api.RegisterPayMethod(new RegisterPayMethodModel { ChargeCardType = ChargeCardTypeEnum.AmericanExpress, Firstname = "Rita", Lastname = "Rider" }, null);
            await coreApp.GetService<IPaymentHelper>().GetPayMethodModelsAsync();
            var picks = new Queue<Station>(new[] { new Station { Ident = "9000102", Name = "Rathaus" }, new Station { Ident = "9000203", Name = "Nordpark" } });
            async Task<IPresentation> Pick(object vm)
            {
                // Dialogs other than station selection are answered with no presentation, since
                // the purchase presents further dialogs.
                if (vm is DordalioTariffPointSelectionViewModel pick)
                    await pick.SelectStationCommand.Execute(StationModel.FromStation(picks.Dequeue()));
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Pick(args[0]);
            var shop = coreApp.GetService<IRelationalTicketShopViewModel>();
            await shop.SearchStartPointCommand.Execute();
            await shop.SearchDestinationPointCommand.Execute();
            var rows = shop.AvailableProducts.Cast<IProductDisplayViewModel>().ToList();
            // Rathaus (zone 1) to Nordpark (zone 2): the flat 24-hour ticket in area AB, which holds both.
            Assert.Contains(("003-01", 8.80m), rows.Select(p => (p.ProductItem.GattungId, p.ProductItem.Price)));

            // The server accepts payments only around this purchase; the finally block switches it
            // off even if the purchase throws.
            await _server.AcceptPayments(true);
            try { await shop.BuyTicketCommand.Execute(rows.First(p => p.ProductItem.GattungId == "001-01")); }
            finally { await _server.AcceptPayments(false); }

            // The window runs from today to tomorrow; the two Single calls need exactly one order
            // with exactly one sale in it.
            var sale = (await api.GetNotCancelledOrders(new OrderParameters { From = DateTime.Today, Until = DateTime.Today.AddDays(1) })).Content.Single().Sales.Single();
            // The sale must name the single ticket's product and the two picked stations as its
            // tariff points.
            Assert.Equal(("001-01", "9000102", "9000203"), (sale.Product.IdentExternal, sale.TariffPointRelation.TariffPointStart.TariffPointIdent, sale.TariffPointRelation.TariffPointEnd.TariffPointIdent));
        }

        // In the journey planner the rider finds start and destination by name, each row with
        // its location's icon, and searches; the server's connections open with each section's
        // line and mode icon.
        [Fact]
        public async Task JourneyPlanner_FindsStopsByName_AndTheirConnectionsWithIcons()
        {
            var coreApp = Start(_server.Url);
            var presented = new List<object>();
            // One name for each search dialog, start first, then destination.
            var names = new Queue<string>(new[] { "Hauptbahnhof", "Hafen" });
            async Task<IPresentation> Present(object vm)
            {
                presented.Add(vm);
                // Each search dialog gets its name typed and searched, must show exactly one stop
                // row with the stop icon, and has that row selected.
                if (vm is IDefaultEnquirySearchViewModel search)
                {
                    search.SearchTerm = names.Dequeue();
                    await search.SearchCommand.Execute();
                    var row = Assert.Single(search.VisiblePoints.OfType<TypedLocationDataModel>());
                    Assert.Same(DordalioImageRessource.ICON_STOP, row.LocationImage);
                    await search.SelectItemCommand.Execute(row);
                }
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Present(args[0]);
            // The planner is the single enquiry tab on the main view model.
            var enquiry = coreApp.GetService<IMainViewModel>().Tabs.OfType<IDefaultEnquiryViewModel>().Single();

            await enquiry.SelectStartCommand.Execute();
            await enquiry.SelectDestinationCommand.Execute();
            await enquiry.SearchCommand.Execute();

            // The search presents the connections as a dialog; the rows are waited on before they
            // are read.
            var connections = presented.OfType<IBaseConnectionsViewModel>().Single();
            await TicketsLoaded(connections);
            var first = connections.ConnectionsInit.First();
            // The search term "Hafen" ends on the stop the server names "Hafen Nord".
            Assert.Equal(("Hauptbahnhof", "Hafen Nord"), (first.Connection.Start.Name, first.Connection.Destination.Name));
            await connections.SelectConnection.Execute(first);
            // Selecting the connection presents its detail, which must hold a single section.
            var section = Assert.Single(presented.OfType<IBaseConnectionDetailViewModel>().Single().Sections.OfType<SectionModel>());
            Assert.Equal(("Tram 1 - Hafen Nord", DordalioImageRessource.ICON_MOT_TRAM), (section.MeansOfTransportName, section.ModeOfTransportImage));
        }

        /// <summary>The journey planner's search between two stops found by name.</summary>
        private static async Task SearchConnections(CoreApp coreApp, string start, string destination)
        {
            // Travel points are built directly with a fixed coordinate, so no name search is
            // involved.
            TravelPoint Stop(string name) => new TravelPoint(TypedLocationTypeEnum.Stop) { Name = name, Geo = new Coordinate(10.13, 54.31, null) };
            var enquiry = coreApp.GetService<IDefaultEnquiryViewModel>();
            // Only the start can be set directly, so the destination is set as start and swapped
            // into place before the real start is set.
            await enquiry.SetStartingPointAsync(Stop(destination));
            await enquiry.SwapStartAndDestinationPoint.Execute();
            await enquiry.SetStartingPointAsync(Stop(start));
            await enquiry.SearchCommand.Execute();
        }

        /// <summary>Waits until every connection row has fetched its tickets, which it does as it is built.</summary>
        private static async Task<IBaseConnectionsViewModel> TicketsLoaded(IBaseConnectionsViewModel connections)
        {
            // Polls every 100 ms, at most 100 times (about ten seconds), and returns even if some
            // rows are still loading.
            for (var wait = 0; connections.ConnectionsInit.Any(row => row.LoadProductsLoadingIndicatorVisibility == VisibilityState.Visible) && wait < 100; wait++)
                await Task.Delay(100);
            return connections;
        }

        // Check-in and the ticket shop exclude each other as the starting screen: a stored choice
        // the operator's features do not offer is replaced by the other one and saved.
        [Fact]
        public async Task StartingScreen_SwapsCheckInAndTicketShopByTheCiboFeature()
        {
            // No server is needed; only the stored choice and the feature flag take part.
            var coreApp = Start();
            var database = coreApp.GetService<IKeyValueDatabase>();
            // Cast to the concrete flags class so the test can switch the feature on.
            var featureFlags = (DordalioFeatureFlags)coreApp.GetService<IFeatureFlags>();

            await database.SetValueAsync(StartingViewModelListSelectionMenuItem.StartingViewModelDbKey, new StartingViewModelListItem { StartingViewModel = SelectableStartingViewModel.CheckInCheckOutViewModel });
            // Without the feature, the stored check-in choice is replaced by the relational ticket
            // shop.
            Assert.Equal(SelectableStartingViewModel.RelationalTicketShopViewModel, (await StartingViewModelListSelectionMenuItem.ChangeSelectedStartingViewModelIfNeeded()).StartingViewModel);

            featureFlags.HasCiboNrw = true;
            // With the feature on, the stored shop choice is turned back into check-in, and the
            // next assert reads that value from the database.
            Assert.Equal(SelectableStartingViewModel.CheckInCheckOutViewModel, (await StartingViewModelListSelectionMenuItem.ChangeSelectedStartingViewModelIfNeeded()).StartingViewModel);
            Assert.Equal(SelectableStartingViewModel.CheckInCheckOutViewModel, (await database.GetValueAsync<StartingViewModelListItem>(StartingViewModelListSelectionMenuItem.StartingViewModelDbKey)).StartingViewModel);
        }

        // A connection alert on a later connection is scheduled as a job through the enquiry's Android
        // subscription service (Monday to Friday, 15 minutes ahead) and listed among the alerts.
        [Fact]
        public async Task ConnectionAlert_IsScheduledThroughTheAndroidService_AndListed()
        {
            var coreApp = Start(_server.Url);
            var presented = new List<object>();
            var top = DispatchProxy.Create<IPresentation, Stub>();
            ((Stub)(object)top).Answers["get_PlatformView"] = _ => new HostActivity();
            _app.Presenter.Answers["get_TopPresentation"] = _ => top;
            _app.Presenter.Answers["PresentDialogAsync"] = args => { presented.Add(args[0]); return Task.FromResult<IPresentation>(null); };
            await SearchConnections(coreApp, "Hauptbahnhof", "Hafen Nord");
            // The alert is set on the last connection in the list.
            var connection = (await TicketsLoaded(presented.OfType<IBaseConnectionsViewModel>().Single())).ConnectionsInit.Last();

            var alert = coreApp.GetService<IAddOrEditSubscriptionViewModel>();
            alert.Setup(connection);
            // The menu's single styled button saves the alert.
            await ((IMenuViewModel)alert).MenuItems.OfType<StyledButtonMenuItem>().Single().ButtonCommand.Execute();

            var subscription = Assert.Single(await coreApp.GetService<IConnectionSubscriptionService>().GetSubscriptions());
            // Five week days means Monday to Friday, checked 15 minutes before departure.
            Assert.Equal(("Hauptbahnhof", "Hafen Nord", 15, 5), (subscription.StartName, subscription.DestinationName, subscription.CheckBeforeDepartureInMinutes, subscription.WeekDays.Count));
            var scheduler = (JobScheduler)new HostActivity().GetSystemService(Context.JobSchedulerService);
            // The job's id is the subscription id turned into a number by TextToNumber.
            Assert.Contains(scheduler.AllPendingJobs, job => job.Id == NotificationHelper.TextToNumber(subscription.Id));
            var alerts = coreApp.GetService<ISubscriptionDisplayViewModel>();
            // The alert list loads its rows once its presentation completes.
            await ((ViewModel)alerts).NotifyPresentationCompletedAsync();
            Assert.Single(alerts.MenuItems.OfType<SubscriptionDisplayModel>());
        }

        // A rider without an account picks a single ticket in the relational shop and buys it
        // from its row pseudonymously: the review checks the rider's details and consents, the app
        // signs up a pseudonymous account once, logs it in and keeps the rider's name, then asks
        // for a pay method, of which the stand-in has none.
        [Fact]
        public async Task PseudonymousPurchase_FromARelationalShopRow_SignsUpOnce_ThenAsksForAPayMethod()
        {
            var coreApp = Start(_server.Url);
            var presented = new List<object>();
            var picks = new Queue<Station>(new[] { new Station { Ident = "9000102", Name = "Rathaus" }, new Station { Ident = "9000203", Name = "Nordpark" } });
            async Task<IPresentation> Present(object vm)
            {
                presented.Add(vm);
                if (vm is DordalioTariffPointSelectionViewModel pick)
                    await pick.SelectStationCommand.Execute(StationModel.FromStation(picks.Dequeue()));
                if (vm is ICheckOutOverviewViewModel overview)
                    await overview.SelectItemCommand.Execute(overview.MenuItems.OfType<SingleCheckOutTypeMenuItem>().Single(item => item.CheckOutTypeModel.Type == CheckOutType.Basic));
                if (vm is ICheckOutReviewViewModel review)
                {
                    // The values go to the text fields in menu order; a fifth text field would
                    // make Dequeue throw. Every consent switch is turned on.
                    var values = new Queue<string>(new[] { "Alex", "Traveller", "01.02.1990", "alex@example.com" });
                    foreach (var field in review.MenuItems.OfType<TextInputItem>()) field.Text = values.Dequeue();
                    foreach (var consent in review.MenuItems.OfType<SwitchItem>()) consent.State = true;
                    await review.BuyCommand.Execute();
                }
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Present(args[0]);
            var shop = coreApp.GetService<IRelationalTicketShopViewModel>();
            await shop.SearchStartPointCommand.Execute();
            await shop.SearchDestinationPointCommand.Execute();
            var single = shop.AvailableProducts.Cast<IProductDisplayViewModel>().First(p => p.ProductItem.GattungId == "001-01");

            await shop.BuyTicketCommand.Execute(single);

            // The presenter's recorded calls must hold no ShowMessageAsync.
            Assert.DoesNotContain(_app.Presenter.Calls, c => c.Name == "ShowMessageAsync");
            // The review leaves the sign-up to the pseudonymous check-out, which has no e-mail of the account.
            Assert.Equal(CheckOutResultCode.SignUpRequired, Assert.Single(presented.OfType<ICheckOutReviewViewModel>()).IsReviewSuccessful);
            // The last two dialogs are the pay-method registration and then an info dialog.
            Assert.IsAssignableFrom<IRegisterPayMethodViewModel>(presented[presented.Count - 2]);
            Assert.IsAssignableFrom<IInfoDialogViewModel>(presented.Last());
            Assert.True(coreApp.GetService<ITicketingServiceApp>().Session.IsPseudonymous);
            // The pseudonymous account keeps the last name entered in the review.
            Assert.Equal("Traveller", (await coreApp.GetService<IUserStorage>().GetUserAsync()).LastName);
        }

        // A signed-in rider adds a credit card: its form goes to the payment service's page
        // (LogPay's, in the app's web view), which confirms nothing, and ends in the app's message.
        [Fact]
        public async Task CreditCardRegistration_GoesToThePaymentServicesPage_AndEndsInTheAppsMessage()
        {
            var coreApp = Start(_server.Url);
            // Uses the sign-up and log-in helper of the signed-in app tests.
            await SignedInAppTests.SignUpAndLogIn(coreApp);
            var presented = new List<object>();
            async Task<IPresentation> Present(object vm)
            {
                presented.Add(vm);
                // Each web view task is followed with the helper of the signed-in app tests.
                if (vm is IWebViewTaskViewModel page)
                    await SignedInAppTests.FollowPage(page);
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Present(args[0]);
            await coreApp.GetService<IMainViewModel>().Tabs.OfType<MyDordalioViewModel>().Single().PayMethodsButton.ButtonCommand.Execute();
            var register = Assert.IsAssignableFrom<IRegisterPayMethodViewModel>(presented.Last());
            // The registration's menu is built once its presentation completes; the credit-card
            // button is found by its localized title.
            await register.NotifyPresentationCompletedAsync();
            await register.MenuItems.OfType<ButtonItem>().Single(i => i.Title == register.GetResString(Text.CREDIT_CARD)).ButtonCommand.Execute();
            var form = Assert.IsAssignableFrom<BaseRegisterPaymethodViewModel>(presented.Last());
            var items = form.PmMenuItems;
            (items.FirstNameItem.Text, items.LastNameItem.Text, items.BirthDayItem.Text) = ("Anna", "Berg", "05.03.1990");
            (items.StreetItem.Text, items.HouseNumberItem.Text, items.PostalCodeItem.Text, items.CityItem.Text) = ("Hafenstrasse", "1", "24103", "Kiel");
            await items.AddButton.ButtonCommand.Execute();

            // The web view's content starts with the fixture's URL, so the fixture's server serves
            // the payment page.
            Assert.StartsWith(_server.Url, presented.OfType<IWebViewTaskViewModel>().Single().Content);
            var message = Assert.IsAssignableFrom<IErrorDialogViewModel>(presented.Last());
            // The resulting error dialog carries the credit-card registration error as its title
            // and the redirect error as its description.
            Assert.Equal((form.GetResString(Text.REGISTER_CREDIT_CARD_ERROR), form.GetResString(Text.LOGPAY_REGISTRATION_ERROR_REDIRECT)), (message.Title, message.Description));
        }

        // When adding or editing the pay method fails, the check-in's pay method button stops
        // loading, so the next tap opens it again.
        [Fact]
        public async Task CheckInPayMethodButton_StopsLoading_WhenAddingThePayMethodFails()
        {
            Start(_server.Url);
            // Every dialog request fails with an HttpRequestException.
            _app.Presenter.Answers["PresentDialogAsync"] = _ => Task.FromException<IPresentation>(new HttpRequestException("network unreachable"));
            var button = new Ralranor.App.Dordalio.Models.CiboModels.CiboCheckInSelectPayMethodModel();

            // The second tap throws as well, so it reached the presenter again and was not held
            // back by a still-running loading state.
            await Assert.ThrowsAsync<HttpRequestException>(() => button.ButtonCommand.Execute());
            await Assert.ThrowsAsync<HttpRequestException>(() => button.ButtonCommand.Execute());

            // After both failures the loading indicator is collapsed.
            Assert.Equal(VisibilityState.Collapsed, button.LoadingIndicatorVisibility);
        }

        // Each connection row fetches its tickets from the connection's product requests; its
        // ticket group opens the relational shop on the connection's stops with their prices.
        [Fact]
        public async Task ConnectionRow_ShowsItsTickets_AndItsGroupOpensTheShopOnItsStops()
        {
            var coreApp = Start(_server.Url);
            var presented = new List<object>();
            async Task<IPresentation> Present(object vm)
            {
                presented.Add(vm);
                if (vm is IDefaultProductGroupsViewModel groups)
                    await groups.SelectProductGroup.Execute(groups.ProductGroups.OfType<RelationalGroupModel>().First());
                return null;
            }
            _app.Presenter.Answers["PresentDialogAsync"] = args => Present(args[0]);
            // Blocking and non-blocking dialogs go through the same handler.
            _app.Presenter.Answers["PresentNonBlockingDialogAsync"] = args => Present(args[0]);
            await SearchConnections(coreApp, "Hafen Nord", "Rathaus");
            var connections = await TicketsLoaded(presented.OfType<IBaseConnectionsViewModel>().Single());
            var connection = connections.ConnectionsInit.First();

            // The row's buy text is the localized BUY_TICKETS string.
            Assert.Equal(Ralranor.App.Core.Extensions.ResourcesCacheServiceExtensions.GetResString(coreApp.GetService<IResourcesCacheService>(), Ralranor.App.Module.Ticketing.Text.BUY_TICKETS), connection.BuyTicketsText);
            await connections.BuyTicketCommand.Execute(connection);

            var shop = presented.OfType<IModalRelationalTicketShopViewModel>().Single();
            // The shop opens with the connection's first stop as start and its last stop as
            // destination.
            Assert.Equal(("9000204", "9000102"), (shop.StartPoint.Ident, shop.DestinationPoint.Ident));
            // Hafen Nord (zone 2) to Rathaus (zone 1): the regular single ticket in area AB.
            Assert.Contains(("001-01", 3.20m), shop.AvailableProducts.Cast<IProductDisplayViewModel>().Select(p => (p.ProductItem.GattungId, p.ProductItem.Price)));
        }
    }
}
