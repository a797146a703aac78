/*
 * Exercises BraintreePaymentProvider's pay, reserve, register and guest checkout paths against an
 * IVasWebApi fake from Stub, using a subclass that hands back request objects the test prepares.
 * Each test sets, under a web API method's name, the answer the fake returns. It then checks how
 * the result maps errors and which calls and arguments the fake recorded. The request objects stay
 * reachable through the Provider's fields, so a test can also see what the base class wrote into
 * them before sending.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.Braintree.PayMethods;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Payment;
using Xunit;

namespace Ralranor.Tests.Braintree
{
    public class BraintreePaymentProviderTests
    {
        /// <summary>Provider whose requests come from the test; everything else is the real base class.</summary>
        private sealed class Provider : BraintreePaymentProvider
        {
            /// <summary>
            /// Returned by OnCreatePayOrderRequest and then filled in by the base class, so tests
            /// read the invoice flag and ticket from it; setting it to null leaves the provider
            /// without a pay order.
            /// </summary>
            public PayOrderBraintree PayOrder = new PayOrderBraintree { PayMethodId = "PM" };
            /// <summary>
            /// Returned alongside the pay order; only the tests that leave PayOrder null set it.
            /// </summary>
            public PayPalPayOrderError? GuestError;
            /// <summary>
            /// Returned as the registration request; the register and guest checkout tests check
            /// what the fake received for it.
            /// </summary>
            public BraintreeRegisterPayMethodModel Registration;
            /// <summary>
            /// The address GetBillingAddress hands back, which the LogPay tests expect to be used
            /// when the registration has no street.
            /// </summary>
            public PayMethodBillingAddress BillingAddress;

            public Provider(IVasWebApi webApi, BraintreePaymentsConfig config) : base(webApi, null, config) { }

            protected override Task<(PayOrderBraintree payOrder, PayPalPayOrderError? guestCheckoutError)> OnCreatePayOrderRequest(IWebApiPayMethod payMethod, long orderNumber, decimal amount, CancellationToken ct)
                => Task.FromResult((PayOrder, GuestError));

            protected override Task<BraintreeRegisterPayMethodModel> OnCreateRegistrationRequest(PayMethodParameters parameters, CancellationToken ct)
                => Task.FromResult(Registration);

            protected override Task<PayMethodBillingAddress> GetBillingAddress() => Task.FromResult(BillingAddress);
        }

        private static readonly Uri Uri = new Uri("http://127.0.0.1/");

        /// <summary>
        /// Each text resource is keyed by a short word, so results are compared by
        /// ErrorMessageCode.Key.
        /// </summary>
        private static readonly BraintreePaymentsConfig Config = new BraintreePaymentsConfig
        {
            UnknownErrorText = new TextResourceApp("unknown"), UserCanceledPayment = new TextResourceApp("canceled"), TimeOutError = new TextResourceApp("timeout"),
            ConnectionLossError = new TextResourceApp("connection"), DeclinedByPayPalErrorText = new TextResourceApp("paypal"), DeclinedByProcessorErrorText = new TextResourceApp("processor")
        };

        /// <summary>
        /// Order number 7 with no sales; ReferenceData's names become the online ticket's control
        /// value, and amount may be null for the reserve cases.
        /// </summary>
        private static PaymentProviderPayModel PayModel(decimal? amount = 10m) => new PaymentProviderPayModel
        {
            PayMethod = new VasWebApiPayMethod { Ident = "PM" },
            Order = new Order { OrderNumber = 7, TotalAmount = amount, Sales = new Sale[0] },
            ReferenceData = new EntitlementReference { FirstName = "Ada", Name = "Lovelace" },
            SendInvoice = true
        };

        /// <summary>
        /// Only PayOrderBraintree is given an answer, the response passed in.
        /// </summary>
        private static Provider Create(WebApiResponse<Order, VasWebApiError> payResponse, out Stub fake, BraintreePaymentsConfig config = null)
        {
            var webApi = Stub.Create<IVasWebApi>(out fake);
            fake.Answers[nameof(IVasWebApi.PayOrderBraintree)] = _ => Task.FromResult(payResponse);
            return new Provider(webApi, config ?? Config);
        }

        [Fact]
        public async Task Pay_Success_SendsOrderWithTicketAndReturnsIt()
        {
            var order = new Order { OrderNumber = 7 };
            var provider = Create(WebApiResponse<Order, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, order), out var fake);

            var result = await provider.Pay(PayModel());

            Assert.True(result.Success);
            Assert.Same(order, result.Order);
            // The base copies SendInvoice from the model and builds the ticket control value from
            // the first name and the name, Ada plus Lovelace.
            Assert.True(provider.PayOrder.SendInvoice);
            Assert.Equal("Ada Lovelace", provider.PayOrder.OnlineTicket.TicketControl.Value);
            Assert.Same(provider.PayOrder.OnlineTicket, result.OnlineTicket);
        }

        /// <summary>
        /// Exceptions map by type, TaskCanceledException to TimeOut and HttpRequestException to
        /// ConnectionLoss. Backend code 51 becomes CreateTicketFailed with no text. Code 9 picks
        /// the paypal or processor text by whether ThirdPartyErrorCode is Declined. Code 16 adds
        /// BraintreeTransactionSaleError with the generic text.
        /// </summary>
        [Theory]
        [InlineData("timeout", 0, null, PayError.TimeOut, "timeout", null)]
        [InlineData("connection", 0, null, PayError.ConnectionLoss, "connection", null)]
        [InlineData(null, 51, "Declined", PayError.CreateTicketFailed, null, null)]
        [InlineData(null, 9, "Declined", PayError.UnknownError, "paypal", null)]
        [InlineData(null, 9, "Something else", PayError.UnknownError, "processor", null)]
        [InlineData(null, 16, null, PayError.UnknownError, "unknown", BraintreeErrors.BraintreeTransactionSaleError)]
        public async Task Pay_Failure_MapsToPayErrorAndText(string exception, int code, string paypalCode, PayError error, string text, BraintreeErrors? braintreeError)
        {
            var response = exception == "timeout" ? WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new TaskCanceledException())
                : exception == "connection" ? WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException())
                : WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = code, ThirdPartyErrorCode = paypalCode });

            // A failed payment comes back as a BraintreePayResult, which carries the
            // BraintreeError checked below.
            var result = (BraintreePayResult)await Create(response, out _).Pay(PayModel());

            Assert.False(result.Success);
            Assert.Equal((error, text, braintreeError), (result.Error, result.ErrorMessageCode?.Key, result.BraintreeError));
        }

        /// <summary>
        /// With no pay order, a user cancel shows the canceled text and any other guest error, or
        /// none, shows the generic one, always with UnknownError; the last case also has no amount.
        /// </summary>
        [Theory]
        [InlineData(PayPalPayOrderError.UserCanceled, 10, "canceled")]
        [InlineData(PayPalPayOrderError.TokenError, 10, "unknown")]
        [InlineData(null, null, "unknown")]
        public async Task Pay_WithoutPayOrder_NeverCallsBackend(PayPalPayOrderError? guestError, int? amount, string text)
        {
            // The pay response is null because the backend must never be reached.
            var provider = Create(null, out var fake);
            provider.PayOrder = null;
            provider.GuestError = guestError;

            var result = await provider.Reserve(PayModel(amount));

            Assert.Equal((false, PayError.UnknownError, text), (result.Success, result.Error, result.ErrorMessageCode.Key));
            Assert.DoesNotContain(fake.Calls, c => c.Name == nameof(IVasWebApi.PayOrderBraintree));
        }

        [Fact]
        public void CreateError_TicketFailureWinsOverGivenPayError()
        {
            // A CreateTicketFailed Braintree error makes the result's error CreateTicketFailed,
            // although TimeOut was passed.
            var result = BraintreePayResult.CreateError("", null, null, BraintreeErrors.CreateTicketFailed, null, PayError.TimeOut);

            Assert.Equal(PayError.CreateTicketFailed, result.Error);
        }

        /// <summary>
        /// LogPay registrations go to RegisterPayMethodLogPayPayPal, and a blank street is replaced
        /// by GetBillingAddress's Loaded street while a given street stays; Braintree goes to
        /// RegisterPayMethodBraintree and sends the blank street unchanged.
        /// </summary>
        [Theory]
        [InlineData(PayPalPspType.LogPay, "", "RegisterPayMethodLogPayPayPal", "Loaded street")]
        [InlineData(PayPalPspType.LogPay, "Main St", "RegisterPayMethodLogPayPayPal", "Main St")]
        [InlineData(PayPalPspType.Braintree, "", "RegisterPayMethodBraintree", "")]
        public async Task RegisterPayPal_RoutesByPspAndFillsMissingAddress(PayPalPspType psp, string street, string call, string sentStreet)
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            var payMethod = new VasWebApiPayMethod { Ident = "NEW" };
            fake.Answers[call] = _ => Task.FromResult(WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, payMethod));
            var provider = new Provider(webApi, new BraintreePaymentsConfig { PayPalPspType = psp })
            {
                Registration = new BraintreeRegisterPayMethodModel { BillingAddress = new PayMethodBillingAddress { Street = street, City = "Town" } },
                BillingAddress = new PayMethodBillingAddress { Street = "Loaded street", City = "Town" }
            };

            var result = await provider.RegisterPayMethod(new PayPalFuturePaymentPayMethodParameters());

            Assert.True(result.Success);
            Assert.Same(payMethod, result.PayMethod);
            // The first argument the fake recorded for that call is the registration model as it
            // was sent.
            Assert.Equal(sentStreet, ((BraintreeRegisterPayMethodModel)Assert.Single(fake.Calls, c => c.Name == call).Args[0]).BillingAddress.Street);
        }

        [Fact]
        public async Task RegisterPayPalViaLogPay_WithoutAnyAddress_FailsWithoutBackendCall()
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            // Neither the registration nor GetBillingAddress, whose BillingAddress is left null,
            // supplies an address.
            var provider = new Provider(webApi, new BraintreePaymentsConfig { PayPalPspType = PayPalPspType.LogPay })
            {
                Registration = new BraintreeRegisterPayMethodModel()
            };

            var result = await provider.RegisterPayMethod(new PayPalSinglePaymentPayMethodParameters());

            Assert.False(result.Success);
            // The failure happens before any web API call.
            Assert.Empty(fake.Calls);
        }

        [Theory]
        [InlineData("timeout", RegisterPayMethodError.TimeOut)]
        [InlineData("connection", RegisterPayMethodError.ConnectionLoss)]
        [InlineData("backend", RegisterPayMethodError.UnknownError)]
        public async Task RegisterFailure_MapsToRegisterError(string kind, RegisterPayMethodError expected)
        {
            // Timeouts and connection loss are exceptions, as in the pay test, and any backend
            // error code, here 8, becomes UnknownError.
            var response = kind == "backend"
                ? WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = 8 })
                : WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateExceptionResponse(Uri, null, kind == "timeout" ? new TaskCanceledException() : new HttpRequestException());
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            // The shared Config sets no PSP type, and for it the answer is registered under
            // RegisterPayMethodBraintree.
            fake.Answers[nameof(IVasWebApi.RegisterPayMethodBraintree)] = _ => Task.FromResult(response);
            var provider = new Provider(webApi, Config) { Registration = new BraintreeRegisterPayMethodModel() };

            var result = await provider.RegisterPayMethod(new PayPalFuturePaymentPayMethodParameters());

            Assert.Equal((false, expected), (result.Success, result.Error));
        }

        [Fact]
        public async Task GuestCheckout_StartCollectsDataAndFinishRegistersIt()
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            var provider = new Provider(webApi, Config)
            {
                Registration = new BraintreeRegisterPayMethodModel { ExternalCustomerEmail = "a@b.de", Firstname = "Ada", ExternalPaymentMethodNonce = "nonce", ChargeCardType = ChargeCardTypeEnum.PayPal }
            };

            // Start builds the registration from OnCreateRegistrationRequest and returns it in
            // RegisterPayMethodInfo; Finish sends that info, which must be the only web API call.
            var start = await provider.GuestCheckoutStart(new PayPalGuestCheckOutPayMethodParameters());
            await provider.GuestCheckoutFinish(start.RegisterPayMethodInfo);

            Assert.Equal(GuestCheckOutError.NoError, start.Error);
            var sent = (BraintreeRegisterPayMethodModel)Assert.Single(fake.Calls).Args[0];
            // The email, first name, nonce and card type must reach the sent model unchanged.
            Assert.Equal(("a@b.de", "Ada", "nonce", (ChargeCardTypeEnum?)ChargeCardTypeEnum.PayPal), (sent.ExternalCustomerEmail, sent.Firstname, sent.ExternalPaymentMethodNonce, sent.ChargeCardType));
        }

        /// <summary>
        /// Keeps the first and last character of the local part and replaces each one between with
        /// a star, so john.doe, eight characters, gets six stars; a two-character local part has
        /// nothing between and stays as it is.
        /// </summary>
        [Theory]
        [InlineData("john.doe@example.com", "j******e@example.com")]
        [InlineData("ab@example.com", "ab@example.com")]
        public void MaskEmail_HidesInnerCharactersOfLocalPart(string email, string masked)
        {
            Assert.Equal(masked, new BraintreePaymentsConfig().MaskEmail(email));
        }
    }
}
