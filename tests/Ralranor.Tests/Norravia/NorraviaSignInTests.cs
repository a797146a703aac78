/*
 * Runs Norravia sign-in end to end on Android. A real web view walks the single sign-on pages
 * served by VasServerFixture, and the code it catches is logged in through a real VasWebApi
 * client. A second test drives RequestConfirmMailCommand against a stubbed host. The class fixture
 * shares one server across the tests, and the sign-in page receives its start address and
 * redirect, and returns its result, through static fields set just before the activity starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Strategy;
using Ralranor.App.Norravia.Utilities;
using Ralranor.Tests.VasServer;
using Xunit;
using WebApiClient = Ralranor.App.Module.VasWebApi.VasWebApi;

namespace Ralranor.Tests.Norravia
{
    public class NorraviaSignInTests : IClassFixture<VasServerFixture>
    {
        private readonly VasServerFixture _server;

        public NorraviaSignInTests(VasServerFixture server) => _server = server;

        /// <summary>The sign-in screen's web view, loading the start address and reporting the redirect it catches.</summary>
        private sealed class SignInPage : Activity
        {
            /// <summary>
            /// Static, because Android creates the activity from the Intent and the test cannot
            /// hand it values; they must be set before StartActivity.
            /// </summary>
            public static Uri Start, Redirect;
            /// <summary>
            /// Completed by the web view's callback with the caught redirect; TrySetResult ignores
            /// any redirect after the first.
            /// </summary>
            public static TaskCompletionSource<Uri> Result;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                var webView = new WebWithRedirectView(this);
                SetContentView(webView);
                webView.Initialize(Start, Redirect, uri => Result.TrySetResult(uri));
            }
        }

        // Log in with single sign-on. The sign-in page approves the default account and sends
        // the web view to the redirect URI with a code; the login strategy makes it a session, once.
        [Fact]
        public async Task SingleSignOn_TheRedirectsCodeSignsInTheDefaultAccount_Once()
        {
            // The variable is set only around the configuration's constructor and cleared at once,
            // so the configuration must take the server address then, and later tests see it
            // unset.
            Environment.SetEnvironmentVariable("SSO_SERVER_URL", _server.Url);
            var config = new NorraviaConfiguration();
            Environment.SetEnvironmentVariable("SSO_SERVER_URL", null);
            SignInPage.Start = NorraviaSSOHelper.SSOAuthUrl(config, BackgroundSystemType.ProdSystem);
            SignInPage.Redirect = new Uri(config.SSO_REDIRECT_URI);
            SignInPage.Result = new TaskCompletionSource<Uri>();
            Application.Context.StartActivity(new Intent(Application.Context, typeof(SignInPage)));
            // Waits at most 30 seconds for the web view to reach the redirect URI, then takes the
            // code from that URI.
            var code = NorraviaSSOHelper.FindCodeForLoginRedirect(await SignInPage.Result.Task.WaitAsync(TimeSpan.FromSeconds(30)));

            var environment = new VasWebApiEnvironment { TargetSystem = TargetSystem.Prod, LanguageId = "de-De", VersionId = "v0.1", ServerPathProd = _server.Url };
            var access = new WebApiAccess<VasWebApiError>(new NullAppLog(), new WebApiAccessConfig { HttpClientProvider = () => new HttpClient() });
            var api = new WebApiClient(environment, new VasWebApiSession(), access);
            var strategy = new NorraviaLoginStrategy(api, new TimeService(api), null, new NorraviaFeatureFlags { UseSSO2 = true });
            var login = await strategy.Login(new Credentials { Token = code });
            // A second login with the same code yields no session, so a code signs in only once.
            var again = await strategy.Login(new Credentials { Token = code });

            Assert.Equal("traveller@example.com", login.session.Credentials.Email);
            Assert.Equal("Traveller", login.session.User.LastName);
            Assert.Null(again.session);
        }

        // Resend the confirmation mail. The command asks the web API to send it with the
        // e-mail and password it is executed with.
        [Fact]
        public async Task RequestConfirmMail_SendsTheMailForTheDataItIsExecutedWith()
        {
            var host = new StubApp();
            var sent = new List<object>();
            // The web API records the request object it receives and answers success; connectivity
            // reports NoError and the info dialog gets a stub presenter, so the command takes its
            // send path.
            host.Stub<IVasWebApi>().Answers["NorraviaSendConfirmMail"] = args =>
            {
                sent.Add(args[0]);
                return Task.FromResult(WebApiResponse<NoContent, VasWebApiError>.CreateSuccessResponse(null, args[0], "", System.Net.HttpStatusCode.OK, new NoContent()));
            };
            host.Stub<IConnectivityChecker>().Answers["CheckConnectionAsync"] = _ => Task.FromResult(ConnectivityError.NoError);
            host.Stub<IInfoDialogViewModel>().Answers["get_Presenter"] = _ => host.Stub(typeof(IPresenter));
            var data = new NorraviaConfirmMailData("ada@example.org", "Secret2024");

            await new RequestConfirmMailCommand(host).Execute(data);

            // Assert.Same shows that the command forwards the very data object it was executed
            // with.
            Assert.Same(data, Assert.Single(sent));
        }
    }
}
