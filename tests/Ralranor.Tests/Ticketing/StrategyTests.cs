/*
 * Tests the ticketing strategies, and the TicketingApiWrapper converters that login, shop and
 * payment use. Collaborators come in two forms. Some are Stub proxies made through Stub.Create,
 * scripted by member name in Answers, with their calls read back from Calls. Others talk to a
 * VasWebApiTestServer that answers HTTP requests with queued replies or a thrown exception.
 * ClockTimeService reports the local time as server time. The tests cover conversion of parameter
 * sets and constraints, payment routing, the date range asked for orders, and how login and
 * sign-up answers become sessions and error values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.VasWebApi;
using TicketingApiWrapper;
using Xunit;
using ModelParameterSet = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.ProductParameterSet;
using ModelValidity = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.ValidityDefinitionConstraint;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using SignupInformation = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.SignupInformation;
using AccountCredentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;

namespace Ralranor.Tests.Ticketing
{
    /// <summary>
    /// Rules of Ralranor.App.Module.Ticketing's Strategy/ and TicketingApiWrapper/ that login, the shop and payment rest on.
    /// </summary>
    public class StrategyTests
    {
        /// <summary>
        /// Reports the local clock as both server times, with no offset. Updating and setting a
        /// date do nothing, so date-based code sees the real present.
        /// </summary>
        private sealed class ClockTimeService : ITimeService
        {
            public DateTime LastServerTime => DateTime.Now;
            public DateTime CurrentServerTime => DateTime.Now;
            public Action TimeMismatch { get; set; }
            public Task UpdateTimeDifferenceAsync() => Task.CompletedTask;
            public TimeSpan? Offset => null;
            public void SetToSpecificDate(DateTime? date) { }
        }

        /// <summary>
        /// Creates a stub-backed proxy for T and files its stub under the name given. A test can
        /// then find which provider received calls.
        /// </summary>
        private static T Provider<T>(string name, Dictionary<string, Stub> all)
        {
            var proxy = Stub.Create<T>(out var stub);
            all[name] = stub;
            return proxy;
        }

        /// <summary>
        /// Exposes CommonPayMethodsStrategy with the given providers and PayPal provider type. Any
        /// provider may be passed as null.
        /// </summary>
        private sealed class OfferedPayMethods : CommonPayMethodsStrategy
        {
            public OfferedPayMethods(IGooglePayPaymentProvider googlePay, ILogPayPaymentProvider logPay,
                IBraintreePaymentProvider braintree, IApplePayPaymentProvider applePay,
                IVASInvoicePaymentProvider vasInvoice, IKlarnaPaymentProvider klarna, PayPalPspType payPalPspType)
                : base(googlePay, logPay, braintree, applePay, vasInvoice, klarna, payPalPspType)
            {
            }

            /// <summary>
            /// Answers with no pay method mappings, so these tests need no mapping list.
            /// </summary>
            public override Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment() =>
                Task.FromResult<IEnumerable<PayMethodMapping>>(new PayMethodMapping[0]);
        }

        // The shop hands a product's parameter sets to the native ticketing API.
        [Fact]
        public void ParameterSets_FirstOfEachTypeFillsTheSlot_AndTripDateWithoutAdvancePurchaseIsReset()
        {
            var first = new ReductionParameter { Id = "r1" };
            var second = new ReductionParameter { Id = "r2" };
            // The date is picked while advance purchase is allowed. Advance purchase is then
            // switched off before conversion.
            var tripDate = new TripDateParameter { TimeValidityUnit = TimeValidityUnit.UnitDay, PurchaseInAdvanceAllowed = true };
            tripDate.SelectedDate = new DateTime(2026, 5, 1);
            tripDate.PurchaseInAdvanceAllowed = false;
            var set = new ModelParameterSet { ProductParameters = new List<IProductParameter> { first, second, tripDate } };

            // One set goes in and exactly one native set comes out.
            var native = TicketingApiConverter.GetNativeProductParameterSetCollect(new[] { set }).Single();

            // Two reduction parameters compete for a single slot, and the first one keeps it.
            Assert.Same(first, native.ProductParameters.ReductionParameter);
            Assert.Same(tripDate, native.ProductParameters.TripDateParameter);
            // Conversion leaves the flag off.
            Assert.False(tripDate.PurchaseInAdvanceAllowed);
            // The flag is switched back on and the date read afterwards. The test expects
            // DateTime.MinValue there, not the date set above.
            tripDate.PurchaseInAdvanceAllowed = true;
            Assert.Equal(DateTime.MinValue, tripDate.SelectedDate);
        }

        [Fact]
        public void Converters_NullInputs_GiveNullOrEmpty_AndMissingTimeFramesBecomeEmptyOnlyTowardsTheNativeApi()
        {
            // Null collections become empty ones, while null single objects stay null.
            Assert.Empty(TicketingApiConverter.GetNativeProductCollect(null));
            Assert.Empty(TicketingApiConverter.GetNativeTariffPointCollect(null));
            Assert.Null(TicketingApiConverter.GetNativeTariffRelation(null));
            Assert.Null(TicketingApiConverter.GetNativeValidityDefinitionConstraint(null));

            // A missing purchase time frame becomes an empty collection towards the native API;
            // the selection unit is copied.
            var native = TicketingApiConverter.GetNativeValidityDefinitionConstraint(
                new ModelValidity { PermittedPurchaseTimeFrame = null, SelectionUnit = TimeValidityUnit.Day });

            Assert.NotNull(native.PermittedPurchaseTimeFrame);
            Assert.Empty(native.PermittedPurchaseTimeFrame);
            Assert.Equal(TimeValidityUnit.Day, native.SelectionUnit);
            // In the other direction, a native constraint with default members keeps a null time
            // frame.
            Assert.Null(TicketingApiConverter.GetSharpValidityDefinitionConstraint(
                new TicketingApiWrapper.ValidityDefinitionConstraint()).PermittedPurchaseTimeFrame);
        }

        // Paying an order goes to the provider that belongs to the pay method.
        [Theory]
        [InlineData(ChargeCardTypeEnum.PayPal, PayMethodModeEnum.Card, PayPalPspType.LogPay, "LogPay")]
        [InlineData(ChargeCardTypeEnum.PayPal, PayMethodModeEnum.Card, PayPalPspType.Braintree, "Braintree")]
        [InlineData(ChargeCardTypeEnum.GooglePay, PayMethodModeEnum.Card, PayPalPspType.None, "GooglePay")]
        [InlineData(ChargeCardTypeEnum.Visa, PayMethodModeEnum.Invoice, PayPalPspType.None, "VasInvoice")]
        [InlineData(ChargeCardTypeEnum.Visa, PayMethodModeEnum.Card, PayPalPspType.None, "LogPay")]
        public async Task MakePayment_GoesToTheProviderOfThePayMethod(ChargeCardTypeEnum cardType, PayMethodModeEnum mode,
            PayPalPspType payPalPsp, string expected)
        {
            var all = new Dictionary<string, Stub>();
            var strategy = new OfferedPayMethods(Provider<IGooglePayPaymentProvider>("GooglePay", all),
                Provider<ILogPayPaymentProvider>("LogPay", all), Provider<IBraintreePaymentProvider>("Braintree", all),
                Provider<IApplePayPaymentProvider>("ApplePay", all), Provider<IVASInvoicePaymentProvider>("VasInvoice", all),
                Provider<IKlarnaPaymentProvider>("Klarna", all), payPalPsp);
            // Rows: PayPal goes to LogPay or Braintree, as the PSP type says. Google Pay goes to
            // its own provider. Invoice mode goes to the VAS invoice provider even with a Visa
            // card. A Visa card in card mode goes to LogPay.
            var payMethod = new VasWebApiPayMethod { ChargeCardType = cardType, PayMethodMode = mode };

            await strategy.MakePayment(new Order(), payMethod);

            // Exactly one provider may have been called, and with Pay only.
            var called = Assert.Single(all, r => r.Value.Calls.Count > 0);
            Assert.Equal(expected, called.Key);
            Assert.Equal(new[] { "Pay" }, called.Value.Calls.Select(c => c.Name));
        }

        [Fact]
        public async Task MakeReservation_WithoutProviderForThePayMethod_FailsWithMissingPaymethodInApp()
        {
            var all = new Dictionary<string, Stub>();
            // Only LogPay exists; the Klarna provider is null.
            var strategy = new OfferedPayMethods(null, Provider<ILogPayPaymentProvider>("LogPay", all), null, null, null, null,
                PayPalPspType.None);

            var result = await strategy.MakeReservation(new Order(),
                new VasWebApiPayMethod { ChargeCardType = ChargeCardTypeEnum.Klarna });

            Assert.False(result.Success);
            Assert.Equal(PayError.MissingPaymethodInApp, result.Error);
            // The reservation never reached the one provider that exists.
            Assert.Empty(all.Single().Value.Calls);
        }

        // The ticket history asks for the orders from a date on, with no end date.
        [Fact]
        public async Task Orders_WithoutAnEndDate_AreAskedForUpToTheLatestAdvancePurchase()
        {
            // GetOrders answers with an error, so only the request made matters here.
            var api = Stub.Create<IVasWebApi>(out var webApi);
            webApi.Answers["GetOrders"] = _ => Task.FromResult(WebApiResponse<IEnumerable<Order>, VasWebApiError>
                .CreateErrorResponse(new Uri("http://127.0.0.1/"), null, HttpStatusCode.BadRequest));
            var products = Stub.Create<IProductService>(out var productService);
            // Products can be bought up to 30 days ahead.
            productService.Answers["GetMaximumPurchaseInAdvance"] = _ => TimeSpan.FromDays(30);
            // The StationCache is built over the stubbed web API, with its other parts null.
            var strategy = new CommonOrdersCacheStrategy(Stub.Create<IKeyValueDatabase>(out _), api, products,
                new StationCache(api, null, null, null, null), new ClockTimeService());

            // The parameter has no Until, so the strategy must fill it.
            await strategy.UpdateCache(null, null, new OrderParameter { From = DateTime.Today.AddDays(-7) });

            var asked = (OrderParameters)webApi.Calls.Single(c => c.Name == "GetOrders").Args[0];
            // Until is expected more than 29 days from now. With the 30-day maximum, the one-day
            // margin covers the time between the call and this check.
            Assert.True(asked.Until > DateTime.Now.AddDays(29));
        }

        // Login through the web API.
        [Fact]
        public async Task Login_WithTokenAndEmail_BuildsTheSession()
        {
            // The answer has an expiration one hour ahead in sortable format, an empty address
            // list, and a customer with the salutation Sir.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK,
                "{\"Token\":\"tok\",\"ExpirationDate\":\"" + DateTime.Now.AddHours(1).ToString("s") + "\",\"Addresses\":[]," +
                "\"Customer\":{\"EMail\":\"a@b.de\",\"Firstname\":\"Anna\",\"Lastname\":\"Berg\",\"Salutation\":\"Sir\"}}");
            // The third constructor argument is null in every test here.
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (session, loginError, commonError) = await strategy.Login(new AccountCredentials { Email = "a@b.de", Password = "pw" });

            Assert.Equal(LoginError.NoError, loginError);
            Assert.Equal(CommonError.NoError, commonError);
            Assert.Equal("tok", session.Token);
            // The credentials and the customer carry the same email, so this passes whichever one
            // the session takes it from.
            Assert.Equal("a@b.de", session.Credentials.Email);
            Assert.Equal("Berg", session.User.LastName);
            // The salutation Sir becomes Gender.Male.
            Assert.Equal(Gender.Male, session.User.Gender);
        }

        /// <summary>
        /// Rows: a locked or inactive account and an expired token keep their meaning. An expired
        /// refresh token and both SSO codes count as invalid credentials. NoError sent inside an
        /// error body gives UnknownError, and so does 4711.
        /// </summary>
        [Theory]
        [InlineData((int)LoginErrors.AccountLocked, LoginError.AccountLocked)]
        [InlineData((int)LoginErrors.RefreshTokenExpired, LoginError.InvalidCredentials)]
        [InlineData((int)LoginErrors.TokenExpired, LoginError.TokenExpired)]
        [InlineData((int)LoginErrors.NoError, LoginError.UnknownError)]
        [InlineData((int)LoginErrors.AccountInactive, LoginError.CustomerNotEnabled)]
        [InlineData((int)SsoErrorCodes.Enter2FaCode, LoginError.InvalidCredentials)]
        [InlineData((int)SsoErrorCodes.InvalidInput, LoginError.InvalidCredentials)]
        [InlineData(4711, LoginError.UnknownError)]
        public async Task Login_ServerErrorCode_IsMappedToTheLoginError(int code, LoginError expected)
        {
            // A 400 answer carries the code in its body. The server was reached, so commonError
            // stays NoError.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.BadRequest,
                "{\"Code\":" + code + ",\"CodeType\":\"Account\",\"Message\":\"no\"}");
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (session, loginError, commonError) = await strategy.Login(new AccountCredentials { Email = "a@b.de", Password = "pw" });

            Assert.Null(session);
            Assert.Equal(expected, loginError);
            Assert.Equal(CommonError.NoError, commonError);
        }

        [Fact]
        public async Task Login_TransportFailure_IsAConnectionError()
        {
            // The handler throws instead of answering, as a refused connection would.
            var server = new VasWebApiTestServer().Reply(_ => throw new HttpRequestException("refused"));
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (session, loginError, commonError) = await strategy.Login(new AccountCredentials { Email = "a@b.de", Password = "pw" });

            Assert.Null(session);
            // With no server answer, the login error is unknown and the common error carries the
            // cause.
            Assert.Equal(LoginError.UnknownError, loginError);
            Assert.Equal(CommonError.ConnectionError, commonError);
        }

        /// <summary>
        /// Rows: an email without a registration code is rejected, while a code with an email is
        /// sent. First and last name are sent, but a last name that is only a space counts as
        /// missing.
        /// </summary>
        [Theory]
        [InlineData(null, "a@b.de", null, null, false)]
        [InlineData("code", "a@b.de", null, null, true)]
        [InlineData(null, null, "Anna", "Berg", true)]
        [InlineData(null, null, "Anna", " ", false)]
        public async Task SignUp_IncompleteData_IsRejectedWithoutARequest(string code, string email, string first, string last, bool sent)
        {
            // Replies 200 with no body, which is enough for a sent sign-up to end with NoError.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.OK);
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (commonError, signUpError, _) = await strategy.SignUp(new SignupInformation
            {
                RegistrationCode = code, Email = email, FirstName = first, LastName = last
            }, false);

            Assert.Equal(CommonError.NoError, commonError);
            Assert.Equal(sent ? SignUpError.NoError : SignUpError.InvalidSignUpData, signUpError);
            // Rejected data never reaches the server.
            Assert.Equal(sent ? 1 : 0, server.Requests.Count);
        }

        // A sign-up whose answer carries no error body.
        [Theory]
        [InlineData(true, CommonError.ConnectionError)]
        [InlineData(false, CommonError.ConnectionError)]
        public async Task SignUp_TimedOutOrRefused_IsACommonError(bool timedOut, CommonError expected)
        {
            // A timeout (TaskCanceledException) and a refusal (HttpRequestException) are both
            // expected to give ConnectionError.
            var server = new VasWebApiTestServer().Reply(_ => throw (timedOut ? new TaskCanceledException("timeout") : new HttpRequestException("refused")));
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            // Names alone pass the data check, so the request is made.
            var (commonError, signUpError, _) = await strategy.SignUp(new SignupInformation { FirstName = "Anna", LastName = "Berg" }, false);

            Assert.Equal(expected, commonError);
            // The sign-up error stays NoError; the failure shows only as the common error.
            Assert.Equal(SignUpError.NoError, signUpError);
        }

        /// <summary>
        /// Rows: a duplicate email with code type Account gives AlreadyExists. An SSO two-factor
        /// setup code, or a login failure code under code type Login, gives Failed.
        /// </summary>
        [Theory]
        [InlineData((int)SsoErrorCodes.FedAuthKeyCloak_DuplicateEmail, "Account", SignUpError.AlreadyExists)]
        [InlineData((int)SsoErrorCodes.Set2FaMethod, "Account", SignUpError.Failed)]
        [InlineData((int)LoginErrors.LoginFailed, "Login", SignUpError.Failed)]
        public async Task SignUp_ServerErrorCode_IsMappedToTheSignUpError(int code, string codeType, SignUpError expected)
        {
            // The code type is sent along with the code, since the same number can come from more
            // than one list.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.BadRequest,
                "{\"Code\":" + code + ",\"CodeType\":\"" + codeType + "\",\"Message\":\"no\"}");
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (commonError, signUpError, _) = await strategy.SignUp(new SignupInformation { FirstName = "Anna", LastName = "Berg" }, false);

            Assert.Equal(CommonError.NoError, commonError);
            Assert.Equal(expected, signUpError);
        }

        [Fact]
        public async Task SignUp_ServerFailureWithoutErrorBody_Fails()
        {
            // A 500 with no body has no code to map, so the sign-up fails without a common error.
            var server = new VasWebApiTestServer().Reply(HttpStatusCode.InternalServerError);
            var strategy = new CommonLoginStrategy(server.CreateClient(), new ClockTimeService(), null);

            var (commonError, signUpError, _) = await strategy.SignUp(new SignupInformation { FirstName = "Anna", LastName = "Berg" }, false);

            Assert.Equal(CommonError.NoError, commonError);
            Assert.Equal(SignUpError.Failed, signUpError);
        }
    }
}
