using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Ralranor.Tests.VasServer;
using Xunit;

namespace Ralranor.Tests.Start
{
    public class StartTests : IClassFixture<VasServerFixture>, IDisposable
    {
        private readonly VasServerFixture _server;
        private readonly string _data = Path.Combine(Path.GetTempPath(), "ralranor-start-" + Guid.NewGuid().ToString("N"));
        public StartTests(VasServerFixture server) => _server = server;

        public void Dispose()
        {
            try { Directory.Delete(_data, true); } catch (IOException) { }
        }

        /// <summary>
        /// The host example in a process of its own (the app is one per process), as README's start
        /// command runs it, with no server answering (or the stand-in); the user's lines on its input. Its print.
        /// </summary>
        private string Run(params string[] lines) => RunAgainst(null, lines);

        private string RunAgainst(string server, params string[] lines)
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            var url = server ?? "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            var host = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            host.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Ralranor.App.Norravia.Host.dll"));
            host.ArgumentList.Add("--data");
            host.ArgumentList.Add(_data);
            host.Environment["VAS_SERVER_URL"] = url;
            host.Environment["SSO_SERVER_URL"] = url;
            using var process = Process.Start(host);
            var print = process.StandardOutput.ReadToEndAsync();
            foreach (var line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.WriteLine("quit");
            if (!process.WaitForExit(TimeSpan.FromMinutes(2)))
                process.Kill(true);
            return print.Result;
        }

        // Norravia's launcher activity starts the program: onboarding on the first run, swiped to
        // its last page and done; once tracking is answered, the main screen with its three tabs
        // on the next run, asking for no permission; About sends the error logs and, tapped on its
        // version, opens the developer menu.
        [Fact]
        public void TheStart_ShowsOnboardingOnTheFirstRun_AndTheMainScreenWithItsTabsOnALaterRun()
        {
            var first = Run("page PagingViewPager 2", "tap DoneButtonCommand", "tap Item.ButtonCommand/1");
            Assert.StartsWith("== OnboardingView (activity), view model OnboardingViewModel", first);
            Assert.Contains("view model FirstOnboardingViewModel", first);
            Assert.Contains("view model ThirdOnboardingViewModel", first);
            // The tracking consent, which sets no title and can't be dismissed, begins with its header row.
            Assert.Contains("view model NorraviaTrackingConsentViewModel\n  Item.Title (TextView) \"Help us improve the app\"", first);

            var later = Run(new[] { "tap NavigationMenu/2", "tap Item.ButtonCommand/2", "tap Item.ButtonCommand/4" }
                .Concat(Enumerable.Repeat("tap TargetSystemSecretClick", 22)).Append("tap Item.ButtonCommand/6").ToArray());
            Assert.StartsWith("== NorraviaMainView (activity), view model MainViewModel", later);
            Assert.DoesNotContain("== dialog", later);
            // About's "Send error logs" hands the mail with the logs to Android.
            Assert.Contains("== handed to Android: android.intent.action.SEND  to support@example.com \"Error logs of", later);
            Assert.Contains("NavigationMenu/0 (tab) \"Wallet\"", later);
            Assert.Contains("NavigationMenu/1 (tab) \"Shop\" *", later);
            Assert.Contains("NavigationMenu/2 (tab) \"MyNorravia\"", later);
            // The version's secret taps open the developer menu, whose log levels go by the names it offers.
            Assert.Contains("(Button) \"LogLevel - Debug\"", later);
            Assert.Contains("Item (TextView) \"All\"", later);
        }

        // Settings: the PIN switched on with a PIN typed twice; "Reset PIN" signs in again and, with
        // the password, deletes the PIN, so Settings shows it off.
        [Fact]
        public void Settings_ResetPin_AfterSigningInAgainWithThePassword_SwitchesThePinOff()
        {
            var print = RunAgainst(_server.Url, "tap SkipButtonCommand", "tap Item.ButtonCommand/1", "tap OkCommand", "tap NavigationMenu/2", "tap LoginCommand",
                "tap Item.ButtonCommand/3", "tap Item.StateChangedCommand/3", "type Pin 1234", "type Pin 1234", "tap Item.ButtonCommand/3",
                "type Item.Text/1 Secret2024", "tap Item.ButtonCommand", "tap Item.ButtonCommand/3");
            Assert.Contains("Item.ButtonCommand/2 (Button) \"Change PIN\"", print);
            Assert.Contains("view model ResetPinViewModel", print);
            var settings = print.Substring(print.LastIndexOf("== ", StringComparison.Ordinal));
            Assert.StartsWith("== GenericViewModelActivity (activity), view model NorraviaSettingsViewModel", settings);
            Assert.Contains("Item.StateChangedCommand/3 (Switch) \"\" off", settings);
        }

        // A signed-in user buys now with a new Google Pay pay method: the confirmation's "Buy now"
        // closes its dialog and the purchase goes on to the payment's answer (the stand-in's
        // Google Pay sheet cancels), not leaving the dialog open.
        [Fact]
        public void BuyNow_ClosesItsConfirmation_AndGoesOnToThePayment()
        {
            var print = RunAgainst(_server.Url, "tap SkipButtonCommand", "tap Item.ButtonCommand/1", "tap OkCommand", "tap NavigationMenu/0", "tap LoginCommand",
                "tap NavigationMenu/1", "tap SelectItemCommand/2", "tap BuyTicketCommand", "tap Item.ButtonCommand/1", "tap Item.ButtonCommand", "tap Item.ButtonCommand");
            Assert.Single(Regex.Matches(print, "Description \\(TextView\\) \"Buy for "));
            Assert.Contains("Description (TextView) \"The ticket could not be bought.", print);
        }
    }
}
