/*
 * Checks the Norravia strategies and helpers against their shared contracts by building each one
 * with hand-made proxy doubles and asserting on what it returns or calls. Make creates an
 * interface proxy from a Stub, whose Answers table supplies canned results by member name and
 * whose Calls list records what was invoked. StubApp plays the host and gives out such stubs per
 * interface type. A fixed clock, Now, keeps age and expiry checks deterministic. Each test builds
 * fresh doubles in a local function, so no state leaks between cases or assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Ralranor.App.Common;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Strategy;
using Ralranor.App.Norravia.UserTracker;
using Ralranor.App.Norravia.Utilities;
using Xunit;

namespace Ralranor.Tests.Norravia
{
    /// <summary>
    /// The rules Norravia adds to the shared code: its login and check-out strategies, its pay
    /// methods, its price-level zones and its tracked page paths.
    /// </summary>
    public class NorraviaRulesTests
    {
        /// <summary>
        /// A fixed clock, so the age cut-offs and the twenty-day ticket validity below give the
        /// same result on every run.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2024, 6, 3, 8, 7, 0);

        /// <summary>
        /// DispatchProxy.Create needs T to be an interface, and the returned object is itself the
        /// Stub instance, so the out parameter lets the caller configure answers and inspect calls
        /// on the very proxy it hands to the code under test.
        /// </summary>
        private static T Make<T>(out Stub stub)
        {
            var proxy = DispatchProxy.Create<T, Stub>();
            // The cast goes through object because a generic T cannot be cast straight to the Stub
            // class.
            stub = (Stub)(object)proxy;
            return proxy;
        }

        // With single sign-on, a failed sign-up becomes a sign-up error for the codes about the
        // user's data and a common error when the server cannot be reached or gives no code.
        [Fact]
        public async Task SignUpWithSingleSignOn_MapsTheFailureToASignUpOrCommonError()
        {
            // Builds a new strategy for each canned response, so every assertion sees a strategy
            // that has handled only that one request.
            async Task<(CommonError, SignUpError)> SignUp(WebApiResponse<NoContent, VasWebApiError> response)
            {
                var access = Make<IWebApiAccess<VasWebApiError>>(out var accessStub);
                // The request answer ignores its arguments and always returns the given response,
                // so only the mapping of the response is under test.
                accessStub.Answers["Request"] = _ => Task.FromResult(response);
                var webApi = Make<IVasWebApi>(out var webApiStub);
                // Property getters are keyed by their accessor names, get_ plus the property name,
                // which is how the proxy sees them.
                webApiStub.Answers["get_WebApiAccess"] = _ => access;
                webApiStub.Answers["get_Environment"] = _ => new VasWebApiEnvironment { TargetSystem = TargetSystem.Prod, ServerPathProd = "https://vas.example" };
                // UseSSO2 turns on the single sign-on sign-up path whose failures are mapped here.
                var strategy = new NorraviaLoginStrategy(webApi, null, null, new NorraviaFeatureFlags { UseSSO2 = true });
                // The third element of the result is not needed for the error mapping and is
                // discarded.
                var (common, signUp, _) = await strategy.SignUp(new SignupInformation { FirstName = "Ada", LastName = "Lovelace", Email = "ada@example.org" }, false);
                return (common, signUp);
            }
            // The URI only fills the response object; the strategy's mapping is driven by status
            // and error code.
            var uri = new Uri("https://vas.example/Account/SignUpSSO");
            // Every coded failure is a 400 whose body carries the given VasWebApiError code.
            WebApiResponse<NoContent, VasWebApiError> Code(int code) =>
                WebApiResponse<NoContent, VasWebApiError>.CreateErrorResponse(uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = code });

            Assert.Equal((CommonError.None, SignUpError.InvalidUserData), await SignUp(Code(VasWebApiError.InvalidEMail)));
            // A taken e-mail is not treated as invalid user data; it maps to BackendUnknown.
            Assert.Equal((CommonError.None, SignUpError.BackendUnknown), await SignUp(Code(VasWebApiError.EMailAlreadyTaken)));
            Assert.Equal((CommonError.None, SignUpError.TemporaryUserLimitExceeded), await SignUp(Code(VasWebApiError.CustomerGenerationNotPossible)));
            // An exception response stands for a server that could not be reached; it maps to a
            // common error and leaves the sign-up error at None.
            Assert.Equal((CommonError.BackendNotAvailable, SignUpError.None),
                await SignUp(WebApiResponse<NoContent, VasWebApiError>.CreateExceptionResponse(uri, null, new HttpRequestException())));
            // A 502 with no error body carries no code, so it maps to InvalidResponse rather than
            // to any sign-up error.
            Assert.Equal((CommonError.InvalidResponse, SignUpError.None),
                await SignUp(WebApiResponse<NoContent, VasWebApiError>.CreateErrorResponse(uri, null, HttpStatusCode.BadGateway)));
        }

        // The account check-out ends Ok only for a user who ends logged in and verified; not
        // logged in is LoginFailed, logged in but not verified asks for sign-up.
        [Fact]
        public async Task AccountCheckOut_IsOkOnlyWhenTheLoginCheckEndsLoggedInAndVerified()
        {
            // Returns both the check-out error and the result code, because the not-logged-in and
            // not-verified cases share one error and differ only in the code.
            async Task<(GuestCheckOutError, CheckOutResultCode)> CheckOut(bool loggedIn, bool verified)
            {
                var host = new StubApp();
                // EnsureLogin answers with the two flags under test, as a (loggedIn, verified)
                // tuple.
                host.Stub<ILoginHelper>().Answers["EnsureLogin"] = _ => Task.FromResult((loggedIn, verified));
                // The same resources stub is passed as the typed proxy to the config and
                // configured through its Stub handle on the next line.
                var resources = (IResourcesCacheService)host.Stub(typeof(IResourcesCacheService));
                // Echoing the resource key back keeps any text lookup from failing without real
                // resources.
                host.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
                var config = new NorraviaCheckOutHelperConfig(host, null, resources, null, (IPlatformService)host.Stub(typeof(IPlatformService)),
                    new NorraviaFeatureFlags(), null, null);
                // Starts from an empty model with an empty string and zero, so the result code
                // comes from the workflow alone.
                var (error, model) = await config.DefaultCheckOut.CheckOutWorkFlow(new CheckOutResultModel("", 0, null));
                return (error, model.Code);
            }

            Assert.Equal((GuestCheckOutError.None, CheckOutResultCode.Ok), await CheckOut(true, true));
            Assert.Equal((GuestCheckOutError.LoginCheckFailed, CheckOutResultCode.LoginFailed), await CheckOut(false, true));
            Assert.Equal((GuestCheckOutError.LoginCheckFailed, CheckOutResultCode.SignUpRequired), await CheckOut(true, false));
        }

        // A minor may only add prepaid funding; an adult gets the cards, PayPal, invoice and
        // prepaid funding, and may pay from the prepaid balance too.
        [Fact]
        public async Task PayMethods_MinorsOnlyFundThePrepaidAccount_AdultsAlsoPayFromItsBalance()
        {
            // Builds a strategy whose session user has the given birth date, measured against the
            // fixed server time.
            NorraviaPayMethodsStrategy Strategy(DateTime birthDate)
            {
                var host = new StubApp();
                host.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => Now;
                var user = Make<IUser>(out var userStub);
                // The cast to DateTime? matches the nullable return type of the BirthDate getter.
                userStub.Answers["get_BirthDate"] = _ => (DateTime?)birthDate;
                var session = Make<ISession>(out var sessionStub);
                sessionStub.Answers["get_User"] = _ => user;
                host.Stub<ITicketingServiceApp>().Answers["get_Session"] = _ => session;
                // An empty feature-flag list from the web API leaves the pay methods to the local
                // NorraviaFeatureFlags.
                host.Stub<App.Common.Utilities.IWebApiFeatureFlagsHelper>().Answers["GetWebApiFeatureFlags"] = _ => Task.FromResult(Enumerable.Empty<string>());
                // S shortens the many typed stub lookups in the constructor call below.
                object S(Type type) => host.Stub(type);
                // HasPrepaid and HasPayPal are the local flags that bring LogPay funding and
                // PayPal into the lists.
                return new NorraviaPayMethodsStrategy(host, new NorraviaFeatureFlags { HasPrepaid = true, HasPayPal = true },
                    (IPlatformService)S(typeof(IPlatformService)), (ISystemInfoHelper)S(typeof(ISystemInfoHelper)), (ITimeService)S(typeof(ITimeService)),
                    (App.Module.Payment.LogPay.ILogPayPaymentProvider)S(typeof(App.Module.Payment.LogPay.ILogPayPaymentProvider)),
                    (IBraintreePaymentProvider)S(typeof(IBraintreePaymentProvider)),
                    (App.Module.Payment.VASInvoice.IVASInvoicePaymentProvider)S(typeof(App.Module.Payment.VASInvoice.IVASInvoicePaymentProvider)),
                    null, (App.Common.Payment.IPaymentHelper)S(typeof(App.Common.Payment.IPaymentHelper)),
                    (App.Common.Utilities.IWebApiFeatureFlagsHelper)S(typeof(App.Common.Utilities.IWebApiFeatureFlagsHelper)));
            }
            // Projects the mappings to their types in order, since Assert.Equal on arrays compares
            // position by position.
            static PayMethodType[] Types(IEnumerable<PayMethodMapping> mappings) => mappings.Select(m => m.PayMethodType).ToArray();

            // This user turns fourteen one day after Now, so the check treats them as a minor.
            var minor = Strategy(new DateTime(2010, 6, 4));
            Assert.Equal(new[] { PayMethodType.LogPayFund }, Types(await minor.GetAvailablePayMethodTypesAndModesForCreation()));
            // For a minor both the creation list and the payment list hold prepaid funding alone,
            // with no balance payment.
            Assert.Equal(new[] { PayMethodType.LogPayFund }, Types(await minor.GetAvailablePayMethodTypesAndModesForPayment()));

            // This user turns eighteen exactly on Now's date, so the case sits on the birthday
            // boundary and counts as an adult.
            var adult = Strategy(new DateTime(2006, 6, 3));
            var creation = new[] { PayMethodType.VisaCard, PayMethodType.MasterCard, PayMethodType.AmexCard, PayMethodType.DinersCard, PayMethodType.JcbCard,
                PayMethodType.PayPalAccount, PayMethodType.VasInvoiceRequest, PayMethodType.LogPayFund };
            Assert.Equal(creation, Types(await adult.GetAvailablePayMethodTypesAndModesForCreation()));
            // The payment list is the creation list with LogPayBalance added at the end, in that
            // order.
            Assert.Equal(creation.Append(PayMethodType.LogPayBalance), Types(await adult.GetAvailablePayMethodTypesAndModesForPayment()));
        }

        // The price levels reach the zones: 55 is A and B, 56 is B and C, 57 all three; a start
        // stop fits a price level only when its zone lies in the level's zones.
        [Fact]
        public void PriceLevels_LimitTheStationsToTheirZones()
        {
            var host = new StubApp();
            var resources = host.Stub<IResourcesCacheService>();
            // A product presentation with empty groups and tariffs lets the extension be built
            // without any products.
            resources.Answers["GetProductPresentation"] = _ => Encoding.UTF8.GetBytes("<ProductPresentation><Groups/><Tariffs/></ProductPresentation>");
            // Each zone resource lists its stations separated by semicolons; A has two stations to
            // show that lists are split.
            var zones = new Dictionary<string, string> { ["LIST_STATION_A"] = "A1;A2", ["LIST_STATION_B"] = "B1", ["LIST_STATION_C"] = "C1" };
            // Keys other than the three zone lists are echoed back unchanged.
            resources.Answers["GetResource"] = args => zones.TryGetValue((string)args[0], out var list) ? list : (string)args[0];
            var extension = new NorraviaProductServiceExtension((IResourcesCacheService)host.Stub(typeof(IResourcesCacheService)), null, null, null);

            // Level 55 joins the A and B lists in zone order: A1 and A2 from "A1;A2", then B1.
            Assert.Equal(new[] { "A1", "A2", "B1" }, extension.CreateLimitedStationsList("55"));
            Assert.Equal(new[] { "B1", "C1" }, extension.CreateLimitedStationsList("56"));
            Assert.Equal(new[] { "A1", "A2", "B1", "C1" }, extension.CreateLimitedStationsList("57"));

            // Builds a start parameter whose station lies in the given zone, with the given
            // stations as its reachable list.
            StartParameter Start(string zone, params string[] reachable) => new StartParameter(host, reachable.ToList()) { Station = new Station { Zone = zone } };
            // C1 lies outside level 55, which covers only A and B, so the station does not fit.
            Assert.False(extension.CheckStationPriceLevelAffiliation(Start("C1", "C1"), "55"));
            Assert.True(extension.CheckStationPriceLevelAffiliation(Start("C1", "C1"), "56"));
            Assert.True(extension.CheckStationPriceLevelAffiliation(Start("A1", "A1"), "57"));
            // A1 lies in level 57, yet the check fails when only B1 is reachable, so the reachable
            // list matters as well as the station's own zone.
            Assert.False(extension.CheckStationPriceLevelAffiliation(Start("A1", "B1"), "57"));
        }

        // The popups the shared services track (GPS permission, PIN setup, fingerprint) have their
        // Norravia paths; a popup Norravia does not track is refused.
        [Fact]
        public void PageAssociation_GivesThePopupsTheSharedServicesTrackTheirNorraviaPaths()
        {
            var host = new StubApp();
            // The language is fixed to de because every tracked path carries the language segment.
            host.Stub<ISystemInfoHelper>().Answers["GetLanguage"] = _ => Api.Core.BaseTypes.LanguageId.de;
            var association = new NorraviaUserTrackerPageAssociation(host, null, (ISystemInfoHelper)host.Stub(typeof(ISystemInfoHelper)));
            // The interpolation writes the enum member's name, so the segment is "de".
            var basePath = $"app/ticket/norravia/{Api.Core.BaseTypes.LanguageId.de}";

            Assert.Equal(basePath + "/locaactivate/popup", association.GetSpecialPagePath(SpecialPageTrackType.Gps));
            Assert.Equal(basePath + "/notecreatepin", association.GetSpecialPagePath(SpecialPageTrackType.P2SetupPin));
            Assert.Equal(basePath + "/payment/noteusetouchid", association.GetSpecialPagePath(SpecialPageTrackType.FingerPrintAlert));
            Assert.Equal(basePath + "/payment/pinrepeat", association.GetSpecialPagePath(SpecialPageTrackType.PinVerification));
            // Contacts has no Norravia path, and asking for it throws rather than returning an
            // empty path.
            Assert.Throws<ArgumentOutOfRangeException>(() => association.GetSpecialPagePath(SpecialPageTrackType.Contacts));
        }

        // Tapping the expiry reminder of a bike season ticket opens the bike monthly product.
        [Fact]
        public async Task ReminderOfABikeSeasonTicket_OpensTheBikeMonthlyProduct()
        {
            // Only the product service is a recording stub here, so the command's lookup can be
            // read back from its Calls list.
            var products = Make<App.Module.Ticketing.ProductService.IProductService>(out var productsStub);
            var helper = new NorraviaNotificationHelper(new StubApp(), null, null, products, null, null, Make<ITimeService>(out _));

            // The command for "008-16" is executed at once; its effect shows only as a call on the
            // product service.
            await helper.GetNotificationCommand("008-16").Execute();

            // Single also proves the command looks up a product group type exactly once.
            Assert.Equal("MONTH_TIME_TICKETS_BIKE", productsStub.Calls.Single(c => c.Name == "FindProductGroupType").Args[0]);
        }

        // A season ticket's expiry reminder is set on the next wallet refresh after a refresh
        // whose reminders could not be set.
        [Fact]
        public async Task Reminders_AreSetAgain_AfterARefreshWhoseRemindersFailed()
        {
            var host = new StubApp();
            host.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            // The notification stub fails the first AddNotifications call and records the item ids
            // of every later call.
            var notifications = Make<INotificationService>(out var notificationStub);
            var added = new List<string>();
            notificationStub.Answers["AddNotifications"] = args =>
            {
                // Calls already holds the current call when the answer runs, so a count of one
                // means this is the first call.
                if (notificationStub.Calls.Count == 1)
                    return Task.FromException(new InvalidOperationException("alarm not set"));
                added.AddRange(((List<INotificationItem>)args[0]).Select(n => n.Id));
                return Task.CompletedTask;
            };
            var helper = new NorraviaNotificationHelper(host, null, (IResourcesCacheService)host.Stub(typeof(IResourcesCacheService)), null,
                notifications, new NorraviaFeatureFlags { HasNotifications = true }, null);
            // One ticket valid for twenty more days after Now, with GattungsId "008-1", stands for
            // the season ticket whose reminder is set.
            var tickets = new[] { new WalletItem(Now, new App.Module.VasWebApi.Models.ProductSearch.CommonLayoutData { TicketId = "T1", TariffProductName = "Monthly ticket", ValidTo = Now.AddDays(20) }) { GattungsId = "008-1" } };

            // The failure of the first refresh reaches the caller instead of being swallowed.
            await Assert.ThrowsAsync<InvalidOperationException>(() => helper.AddNotificationsAsync(tickets));
            await helper.AddNotificationsAsync(tickets);

            // T1 appears once, from the second refresh alone, so the failed attempt added nothing
            // and the retry was not skipped.
            Assert.Equal(new[] { "T1" }, added);
        }
    }
}
