/*
 * Starts the whole Norravia app in process and checks what the start leaves behind. The nested App
 * subclasses CommonApp and answers each platform service with a DispatchProxy stub, created on
 * first use and kept per type, so a test can look up the same stub the app received. The key-value
 * database is a real file in a fresh temp folder. Start registers the encoding provider, creates
 * the folder and the App, and runs CoreApp.InitializeApp; each test builds its own app, and
 * Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.Tests.Sqlite;
using Xunit;

namespace Ralranor.Tests.Norravia
{
    /// <summary>
    /// Norravia as its Android head starts it: CommonApp over CoreApp, CommonInitialization, then
    /// NorraviaCommonInitialization; the platform's own services answer as stubs.
    /// </summary>
    [Collection(SqliteCollection.Name)]
    public class NorraviaStartTests : IDisposable
    {
        /// <summary>
        /// Keeps registered shortcuts in a list the test can add to and inspect; RemoveShortCuts
        /// empties it.
        /// </summary>
        private sealed class ShortCuts : IAppShortCuts
        {
            public List<IShortCutSingleItem> Items { get; } = new List<IShortCutSingleItem>();
            public void AddShortCuts(List<IShortCutSingleItem> items) => Items.AddRange(items);
            public void RemoveShortCuts() => Items.Clear();
        }

        private sealed class App : CommonApp
        {
            /// <summary>
            /// Services a device head would supply; OnInitialize registers each as a singleton
            /// stub. IDatabase is also passed straight to CommonInitialization, and Platform's
            /// per-type cache makes both the same instance.
            /// </summary>
            private static readonly Type[] PlatformServices =
            {
                typeof(IListAdapterFactory), typeof(IPlatformService), typeof(IServiceHelper), typeof(IAppStoreHelper),
                typeof(ITimeAndDatePickerService), typeof(IPlatformPermissionHelper), typeof(IScreenBrightnessService),
                typeof(IExternalBrowserService), typeof(IHapticFeedbackService), typeof(ICalendarExport), typeof(IAppReviewHelper),
                typeof(IOpenSourceLicenseProvider), typeof(INotificationService), typeof(IPlatformLocationProvider),
                typeof(IFingerprintService), typeof(IUserTracker), typeof(IBraintreePaymentProvider),
                typeof(IExternalGoogleWalletExporter), typeof(IGooglePayPaymentProvider), typeof(IDatabase), typeof(IExtendedDatabase)
            };

            private readonly Dictionary<Type, object> _stubs = new Dictionary<Type, object>();
            private readonly string _databasePath;
            public readonly ShortCuts ShortCuts = new ShortCuts();
            public IEnquiryDeepLinkService DeepLinks;

            /// <summary>
            /// CommonApp gets a bare IAppLifecycleService proxy with no answers.
            /// </summary>
            public App(string databasePath) : base(DispatchProxy.Create<IAppLifecycleService, Stub>())
            {
                _databasePath = databasePath;
                // The product presentation the app ships as a bundled file: no tariffs.
                Stub<IPlatformResourceService>().Answers["GetContent"] = args => (string)args[0] == "ProductPresentation"
                    ? Encoding.UTF8.GetBytes("<ProductPresentation><Groups/><Tariffs/></ProductPresentation>") : null;
            }

            /// <summary>
            /// Returns the cached proxy for T as its Stub, so a test configures the very instance
            /// the app was given.
            /// </summary>
            public Stub Stub<T>() => (Stub)Platform(typeof(T));

            private object Platform(Type type)
            {
                // DispatchProxy.Create has a generic overload with two type parameters and no
                // arguments; reflection picks it by arity and closes it over a type known only at
                // run time.
                if (!_stubs.TryGetValue(type, out var stub))
                    _stubs[type] = stub = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, Type.EmptyTypes)
                        .MakeGenericMethod(type, typeof(Stub)).Invoke(null, null);
                return stub;
            }

            public override string GetBindingDeclaration(object view) => null;
            public override UserInterfaceStyle GetCurrentUserInterfaceStyle() => UserInterfaceStyle.Light;
            protected override LanguageId GetCurrentLanguage() => LanguageId.de;
            protected override IConfiguration CreateConfiguration() => new NorraviaConfiguration();
            protected override IKeyValueDatabase CreateKeyValueDatabase() => new KeyValueDatabase(new NullAppLog(), _databasePath, new List<JsonConverter>());
            /// <summary>
            /// The UI thread invoker, system info, resources and presenter come from the same
            /// cache, so Stub&lt;T&gt;() later finds them.
            /// </summary>
            protected override IUIThreadInvoker CreateUIThreadInvoker() => (IUIThreadInvoker)Platform(typeof(IUIThreadInvoker));
            protected override ISystemInfoHelper CreateSystemInfoHelper() => (ISystemInfoHelper)Platform(typeof(ISystemInfoHelper));
            protected override IPlatformResourceService CreateResourceService() => (IPlatformResourceService)Platform(typeof(IPlatformResourceService));
            protected override void AddPresenter(IServiceCollection services) => services.AddSingleton(typeof(IPresenter), Platform(typeof(IPresenter)));

            protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog)
            {
                foreach (var type in PlatformServices)
                    services.AddSingleton(type, Platform(type));
                // The ShortCuts instance is registered rather than a stub, so shortcuts added by
                // the app or the test land in one list.
                services.AddSingleton<IAppShortCuts>(ShortCuts);
                CommonInitialization.Initialize(coreApp, services, AppLifeCycleService, Configuration, KeyValueDatabase,
                    ResourcesCacheService, (IDatabase)Platform(typeof(IDatabase)));
                // The Norravia registrations follow the common ones; with Microsoft DI the last
                // registration of a service is the one resolved, so brand screens replace shared
                // ones.
                NorraviaCommonInitialization.Initialize(coreApp, services, Client);
                // Registered last and only when a test supplies it, so it replaces any deep link
                // service registered before.
                if (DeepLinks != null)
                    services.AddSingleton(DeepLinks);
            }
        }

        /// <summary>
        /// xUnit creates a class instance per test, so each test gets its own folder and database
        /// file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ralranor-norravia-" + Guid.NewGuid().ToString("N"));
        private App _app;

        public void Dispose()
        {
            // The start's background checks may still write beside the database; the folder then stays in the temp path.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private CoreApp Start(IEnquiryDeepLinkService deepLinks = null)
        {
            // Registers the code-page encodings so non-Unicode encodings can be looked up during
            // the start.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Directory.CreateDirectory(_folder);
            // The database file gets the name KeyValueDatabase expects; DeepLinks must be set
            // before InitializeApp because OnInitialize reads it.
            _app = new App(Path.Combine(_folder, KeyValueDatabase.KeyValueDatabaseFileName)) { DeepLinks = deepLinks };
            var coreApp = new CoreApp();
            coreApp.InitializeApp(_app, new NullAppLog());
            return coreApp;
        }

        // The registrations resolve: the start command is Norravia's, the main screen holds its
        // three tabs (wallet, shop, MyNorravia) and opens on the shop; the brand's screens replace
        // the shared ones (the about screen checks the logs of both sources).
        [Fact]
        public void Registrations_ResolveTheStartCommandAndTheMainScreenWithItsTabs()
        {
            var coreApp = Start();

            Assert.IsType<AppStartCommand>(coreApp.GetService<IAppStartCommand>());
            var main = coreApp.GetService<IMainViewModel>();
            Assert.Collection(main.Tabs,
                tab => Assert.IsType<NorraviaWalletViewModel>(tab),
                tab => Assert.IsAssignableFrom<ITicketShopViewModel>(tab),
                tab => Assert.IsType<MyNorraviaViewModel>(tab));
            // Index 1 is the second tab, the shop, so the screen opens there.
            Assert.Equal(1, main.CurrentTabIndex);
            // The wallet tab is the instance the container resolves for IWalletViewModel, so both
            // share one view model.
            Assert.Same(main.Tabs[0], coreApp.GetService<IWalletViewModel>());
            Assert.IsType<NorraviaAboutViewModel>(coreApp.GetService<IAboutViewModel>());
        }

        // After the main screen opens, the shortcut the user chose runs once; a single sign-on link
        // opens in the web view that waits for the redirect, any other link in the ticket shop.
        [Theory]
        [InlineData("https://ticketapp-sso.transit-operator.example/auth?code=1", true)]
        [InlineData("https://www.transit-operator.example/tickets?product=1", false)]
        public async Task Start_RunsTheChosenShortcut_AndSendsTheDeepLinkToSignOnOrToTheTicketShop(string link, bool signOn)
        {
            var deepLinks = DispatchProxy.Create<IEnquiryDeepLinkService, Stub>();
            var coreApp = Start(deepLinks);
            var configuration = coreApp.GetService<IConfiguration>();
            var database = coreApp.GetService<IKeyValueDatabase>();
            // Marks onboarding and tracking consent as already shown under the ids the
            // configuration names, so neither dialog is presented during the start.
            foreach (var key in new[] { CommonConfigValues.OnBoardingRequestDbKey, CommonConfigValues.TrackingConsentDbKey })
            {
                var id = configuration.GetValue<string>(key);
                database.SetValue(id, new AppStartCommand.OnBoardingDbEntry { Id = id, HasAlreadyBeenDisplayed = true });
            }
            var presented = new List<object>();
            // Records every dialog the start presents; the only one expected is the sign-on web
            // view, and only for the sign-on link.
            _app.Stub<IPresenter>().Answers["PresentDialogAsync"] = args => { presented.Add(args[0]); return Task.FromResult<IPresentation>(null); };
            var shortcutRuns = 0;
            _app.ShortCuts.Items.Add(new BaseShortCutSingleItem("tickets", "Tickets", "", "", () => { shortcutRuns++; return Task.CompletedTask; }));
            // The start command consumes the shortcut id and the deep link; both must be null
            // afterwards.
            coreApp.SelectedShortcutTypeId = "tickets";
            coreApp.DeepLink = link;

            await coreApp.GetService<IAppStartCommand>().Execute();

            Assert.Contains(_app.Stub<IPresenter>().Calls, c => c.Name == "PresentMainViewAsync");
            Assert.Equal(1, shortcutRuns);
            Assert.Null(coreApp.SelectedShortcutTypeId);
            Assert.Null(coreApp.DeepLink);
            // SingleOrDefault also throws if more than one dialog was presented.
            Assert.Equal(signOn, presented.SingleOrDefault() is INorraviaWebViewWithRedirectModel);
            // A sign-on link never reaches the ticket shop, while any other link reaches it
            // exactly once.
            Assert.Equal(signOn ? 0 : 1, ((Stub)(object)deepLinks).Calls.Count(call => call.Name == nameof(IEnquiryDeepLinkService.OpenTicketShop)));
        }
    }
}
