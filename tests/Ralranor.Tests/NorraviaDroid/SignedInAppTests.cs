using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.WebView;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Norravia.Droid.AppVersion;
using Ralranor.App.Norravia.Settings;
using Ralranor.Tests.VasServer;
using Xunit;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;

namespace Ralranor.Tests.NorraviaDroid
{
    /// <summary>
    /// Norravia's app with its registrations against the web API's stand-in in this process, in a
    /// home of its own, signed in with an account the stand-in holds: the screens it presents are
    /// recorded, and the in-app web view goes where the page sends it.
    /// </summary>
    public abstract class SignedInAppTests : IClassFixture<VasServerFixture>, IDisposable
    {
        private sealed class Screen : AndroidX.AppCompat.App.AppCompatActivity, IPlatformView
        {
            public bool IsDialog { get; set; }
            public Task DismissView(bool triggeredByDismissAllViews = false) => Task.CompletedTask;
            public void UnbindView() { }
        }

        protected sealed class App : NorraviaAppDroid
        {
            public readonly List<object> Shown = new List<object>();
            private readonly Screen _screen = new Screen();

            public App() : this(new AndroidAppLifecycleService(new NullAppLog())) { }

            private App(AndroidAppLifecycleService lifecycle) : base(new Activity(), lifecycle, lifecycle) { }

            protected override ISystemInfoHelper CreateSystemInfoHelper() => DispatchProxy.Create<ISystemInfoHelper, Stub>();

            protected override void AddPresenter(IServiceCollection services)
            {
                base.AddPresenter(services);
                var presenter = DispatchProxy.Create<IPresenter, Stub>();
                ((Stub)(object)presenter).Answers["PresentDialogAsync"] = args => Present(args[0]);
                // The top screen is an activity, on which the payment SDKs open their sheets.
                var top = DispatchProxy.Create<IPresentation, Stub>();
                ((Stub)(object)top).Answers["get_PlatformView"] = _ => _screen;
                ((Stub)(object)presenter).Answers["get_TopPresentation"] = _ => top;
                services.AddSingleton(presenter);
            }

            private async Task<IPresentation> Present(object viewModel)
            {
                Shown.Add(viewModel);
                if (viewModel is IWebViewTaskViewModel webView)
                    await FollowPage(webView);

                return null;
            }
        }

        /// <summary>The in-app web view goes where the page sends it.</summary>
        internal static async Task FollowPage(IWebViewTaskViewModel webView)
        {
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            await webView.WebViewTaskResult(new WebViewResult((await client.GetAsync(webView.Content)).Headers.Location?.OriginalString));
        }

        protected readonly VasServerFixture _server;
        private readonly string _home = Path.Combine(Path.GetTempPath(), "ralranor-signedin-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldHome = Environment.GetEnvironmentVariable("HOME");
        protected App _app;
        protected ICoreApp _coreApp;

        protected SignedInAppTests(VasServerFixture server) => _server = server;

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", _oldHome);
            Environment.SetEnvironmentVariable("VAS_SERVER_URL", null);
            try { Directory.Delete(_home, true); } catch (IOException) { }
        }

        protected T Get<T>() => _coreApp.GetService<T>();

        /// <summary>The app in a home of its own, signed up and logged in by the account routes.</summary>
        protected async Task SignIn()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // as Android has the code pages the name check reads
            Environment.SetEnvironmentVariable("HOME", _home);
            Environment.SetEnvironmentVariable("VAS_SERVER_URL", _server.Url);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
            _coreApp = new CoreApp();
            _coreApp.InitializeApp(_app = new App(), new NullAppLog());
            // Sign-in by password, as the account routes take it (the single sign-on has a stand-in of its own).
            ((NorraviaFeatureFlags)Get<IFeatureFlags>()).UseSSO2 = false;
            await SignUpAndLogIn(_coreApp);
        }

        /// <summary>A new account signed up and logged in by the account routes.</summary>
        internal static async Task SignUpAndLogIn(ICoreApp app)
        {
            var account = new SignUpUserData
            {
                Email = $"kunde-{Guid.NewGuid():N}@example.org", Password = "Fahrkarte2024", FirstName = "Anna", LastName = "Berg",
                GeneralTermsAndConditionsAcceptance = true, DataProtectionRulesAcceptance = true
            };
            Assert.True((await app.GetService<IVasWebApi>().SignUp(account)).Success);
            Assert.True((await app.GetService<ITicketingServiceApp>().Login(new Credentials { Email = account.Email, Password = account.Password })).Success);
        }
    }
}
