/*
 * Checks how the LogPay payment module turns provider codes, backend failures and exceptions into
 * user texts and PayError values, and how its pay helper and provider route requests. The tests
 * share two fixtures: a fixed local Uri that every built WebApiResponse carries, and one
 * LogPayTextConfiguration whose text resources have one-word keys, so an assertion on
 * ErrorMessageCode.Key shows which resource was picked. The backend and the Braintree provider
 * interface are DispatchProxy-based Stub objects. A test fills Answers by member name and then
 * reads Calls to see which members ran and with which arguments.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPay.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Payment;
using Xunit;

namespace Ralranor.Tests.LogPay
{
    public class LogPayRulesTests
    {
        /// <summary>
        /// Only the address the built responses carry; the backend here is always a Stub, so
        /// nothing is sent to it.
        /// </summary>
        private static readonly Uri Uri = new Uri("http://127.0.0.1/");

        /// <summary>
        /// Each error resource is keyed by a single word, so tests compare keys rather than
        /// localized texts; the language is English, as are the provider texts the evaluation tests
        /// expect.
        /// </summary>
        private static readonly LogPayTextConfiguration TextConfig = new LogPayTextConfiguration
        {
            Language = Language.English, UnknownError = new TextResourceApp("unknown"), TimeOutError = new TextResourceApp("timeout"),
            ConnectionLossError = new TextResourceApp("connection"), WebApiRegisterError = new TextResourceApp("register")
        };

        /// <summary>
        /// Only the start of the message is compared, so tails such as the provider's own message
        /// can vary; the third row stops at an opening bracket for that reason. An unknown code
        /// falls back to a generic provider error that quotes the code, a blank code with a timeout
        /// adds a timeout note, and a null code with another exception gives the bare generic text.
        /// </summary>
        [Theory]
        [InlineData("WLT-VRY-08", Language.German, null, "Ihre Zahlung wurde abgelehnt. ")]
        [InlineData("WLT-VRY-08", Language.English, null, "Your payment has been rejected.")]
        [InlineData("WLT-VRY-03", Language.English, null, "There has been an technical error, try again or contact our support. (payment provider message: If [")]
        [InlineData("XYZ-01", Language.German, null, "Fehler beim Zahlungsdienstleister. Bei Fragen wenden Sie sich bitte an unseren Zahlungsdienstleister LogPay (mobility@logpay.de). (Nachricht vom Payment Dienstleister: XYZ-01)")]
        [InlineData(" ", Language.English, "timeout", "Payment provider error. If you have any questions, please contact our payment provider LogPay (mobility@logpay.de). (Timeout)")]
        [InlineData(null, Language.German, "other", "Fehler beim Zahlungsdienstleister. Bei Fragen wenden Sie sich bitte an unseren Zahlungsdienstleister LogPay (mobility@logpay.de).")]
        public void ErrorCodeConverter_TextForCode(string code, Language language, string exception, string expectedStart)
        {
            // The exception column maps "timeout" to TaskCanceledException, any other non-null
            // value to OperationCanceledException and null to no exception; the timeout row also
            // has a blank code rather than null, so those two rows differ in both inputs.
            var ex = exception == "timeout" ? new TaskCanceledException() : exception == null ? null : new OperationCanceledException();

            Assert.StartsWith(expectedStart, LogpayErrorCodeConverter.GetErrorMessage(code, language, ex));
        }

        /// <summary>
        /// Builds a 400 response whose VasWebApiError carries the given backend code and,
        /// optionally, a third-party code; every row of the evaluation test that is not a transport
        /// failure uses it.
        /// </summary>
        private static WebApiResponse<Order, VasWebApiError> Failed(int code, string thirdParty = null) =>
            WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = code, ThirdPartyErrorCode = thirdParty });

        /// <summary>
        /// The transport rows are told apart by exception type: TaskCanceledException gives TimeOut
        /// and HttpRequestException gives ConnectionLoss, a null response gives UnknownError, and
        /// each gets its own text key. Backend rows pass a LogPayErrors value cast to int and
        /// expect no text key; LogPayException is the one backend code here that still ends as
        /// UnknownError.
        /// </summary>
        [Theory]
        [InlineData("timeout", 0, PayError.TimeOut, "timeout")]
        [InlineData("connection", 0, PayError.ConnectionLoss, "connection")]
        [InlineData("null", 0, PayError.UnknownError, "unknown")]
        [InlineData(null, (int)LogPayErrors.CreditCardNotAuthorized, PayError.CreditCardNotAuthorized, null)]
        [InlineData(null, (int)LogPayErrors.PayMethodTypeIsBlocked, PayError.PayMethodBlocked, null)]
        [InlineData(null, (int)LogPayErrors.CreateTicketFailed, PayError.CreateTicketFailed, null)]
        [InlineData(null, (int)LogPayErrors.LogPayException, PayError.UnknownError, null)]
        public void EvaluatePayError_MapsResponseToPayError(string kind, int code, PayError error, string text)
        {
            // kind selects the response: an exception response for the two transport rows, null
            // for "null", and otherwise a backend error with the row's code plus the fixed
            // provider code WLT-VRY-08.
            var response = kind == "timeout" ? WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new TaskCanceledException())
                : kind == "connection" ? WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException())
                : kind == "null" ? null : Failed(code, "WLT-VRY-08");

            var result = LogPayErrorHelper.EvaluatePayError(response, TextConfig);

            // Every case is a failure; comparing one tuple checks success, error and text key
            // together, so a mismatch shows all three.
            Assert.Equal((false, error, text), (result.Success, result.Error, result.ErrorMessageCode?.Key));
            // Only backend rows carry a provider code, so only they must pass it through as
            // PspErrorCode with the same English text GetErrorMessage gives for it.
            if (kind == null)
                Assert.Equal(("WLT-VRY-08", "Your payment has been rejected."), (result.PspErrorCode, result.ErrorMessage));
        }

        /// <summary>
        /// With a third-party code the error becomes LogPaySpecificError and the message is the
        /// provider's text for that code; without one it is UnknownError with the backend's own
        /// Message. Code 42 is the same in both rows, so only the third-party code decides.
        /// </summary>
        [Theory]
        [InlineData("WLT-VRY-08", RegisterPayMethodError.LogPaySpecificError, "Your payment has been rejected.")]
        [InlineData(null, RegisterPayMethodError.UnknownError, "backend")]
        public void EvaluateRegisterError_ThirdPartyCodeGivesLogPayText(string thirdParty, RegisterPayMethodError error, string message)
        {
            var response = WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest,
                new VasWebApiError { Code = 42, Message = "backend", ThirdPartyErrorCode = thirdParty });

            var result = LogPayErrorHelper.EvaluateRegisterPayMethodError(response, TextConfig);

            Assert.Equal((error, message), (result.Error, result.ErrorMessage));
        }

        [Fact]
        public void CreateError_TicketFailureFirstThenEmptyBasketCode()
        {
            // The "D" format writes the enum's numeric value as decimal text, the form in which
            // CreateError receives the backend code.
            var emptyBasket = PaymentErrors.EmptyBasket.ToString("D");

            // An explicit CreateTicketFailed wins over the empty-basket code, while another given
            // error such as TimeOut is replaced by EmptyBasket, so the ticket failure is checked
            // first.
            Assert.Equal(PayError.CreateTicketFailed, LogPayPayResult.CreateError(emptyBasket, null, null, null, PayError.CreateTicketFailed).Error);
            Assert.Equal(PayError.EmptyBasket, LogPayPayResult.CreateError(emptyBasket, null, null, null, PayError.TimeOut).Error);
        }

        /// <summary>
        /// Runs one PayOrReserve through LogPayPaymentProviderPayHelper against a stubbed
        /// IVasWebApi. The pay and reserve members both return the same successful response, so the
        /// path taken shows only in which member the Stub recorded. GetAwaiter().GetResult() waits
        /// synchronously, and the answers are already-completed tasks.
        /// </summary>
        private static (IPayResult result, Stub fake) PayHelper(StartPayOrderResponse content, bool reserve, long requestNumber = 4711)
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            Func<object[], object> answer = _ => Task.FromResult(WebApiResponse<StartPayOrderResponse, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, content));
            fake.Answers[nameof(IVasWebApi.StartPayOrderLogPay)] = answer;
            fake.Answers[nameof(IVasWebApi.StartReserveOrderLogPay)] = answer;
            var request = new PayOrderRequestModel { OrderNumber = requestNumber };
            var result = new LogPayPaymentProviderPayHelper(webApi, TextConfig).PayOrReserve(request, ChargeCardTypeEnum.Visa, reserve, null, default).GetAwaiter().GetResult();
            return (result, fake);
        }

        /// <summary>
        /// With reserve false the response order's number is 0, so the result keeps the request's
        /// 4711; with reserve true the response's 12 replaces it. Both paths must send the same
        /// fixed success redirect URL.
        /// </summary>
        [Theory]
        [InlineData(false, 0, 4711, "StartPayOrderLogPay")]
        [InlineData(true, 12, 12, "StartReserveOrderLogPay")]
        public void PayHelper_FinishedOrderKeepsRequestNumberOnlyWhenResponseHasNone(bool reserve, long responseNumber, long expected, string call)
        {
            var (result, fake) = PayHelper(new StartPayOrderResponse { Order = new Order { OrderNumber = responseNumber } }, reserve);

            Assert.True(result.Success);
            Assert.Equal(expected, result.Order.OrderNumber);
            // The predicate form of Assert.Single fails unless exactly one call of that name was
            // recorded; its first argument is the StartPayOrderRequest the helper built.
            var sent = (StartPayOrderRequest)Assert.Single(fake.Calls, c => c.Name == call).Args[0];
            Assert.Equal("logpayredirectsuccess://www.vendor.example", sent.SuccessUrl);
        }

        [Fact]
        public void PayHelper_WithoutOrderButPspUrl_ReturnsRedirect()
        {
            // A response with no Order but a PSP address comes back as a successful
            // LogPayPayResult carrying the address, PSP data and pay id in place of a finished
            // order.
            var (result, _) = PayHelper(new StartPayOrderResponse { UrlToPsp = "https://psp.example/", PspData = "data", PayId = "P1" }, false);

            var redirect = Assert.IsType<LogPayPayResult>(result);
            Assert.Equal((true, "https://psp.example/", "data", "P1"), (redirect.Success, redirect.UrlToPsp, redirect.PspData, redirect.PayId));
        }

        /// <summary>
        /// Builds a LogPayPaymentProvider over a backend Stub with no answers and a Braintree Stub
        /// the caller can inspect; the first constructor argument is left null.
        /// </summary>
        private static LogPayPaymentProvider Provider(out Stub braintree)
        {
            var webApi = Stub.Create<IVasWebApi>(out _);
            return new LogPayPaymentProvider(null, TextConfig, webApi, Stub.Create<IBraintreePaymentProvider>(out braintree));
        }

        [Fact]
        public async Task RegisterPayMethod_PayPalGoesToBraintree_UnknownTypeThrows()
        {
            var provider = Provider(out var braintree);

            // PayPalFuturePaymentPayMethodParameters is passed on to the Braintree provider's
            // RegisterPayMethod, while LogPayPayPalParameters is rejected with ArgumentException.
            await provider.RegisterPayMethod(new PayPalFuturePaymentPayMethodParameters());

            Assert.Equal("RegisterPayMethod", Assert.Single(braintree.Calls).Name);
            await Assert.ThrowsAsync<ArgumentException>(() => provider.RegisterPayMethod(new LogPayPayPalParameters()));
        }

        [Fact]
        public async Task Pay_WithoutPayMethod_UnknownErrorWithoutBackendCall()
        {
            // The backend Stub has no answers set, yet with no pay method on the model the result
            // comes back as a plain UnknownError failure with the "unknown" text.
            var result = await Provider(out _).Pay(new PaymentProviderPayModel { Order = new Order() });

            Assert.Equal((false, PayError.UnknownError, "unknown"), (result.Success, result.Error, result.ErrorMessageCode.Key));
        }

        [Fact]
        public void CreateSepaParameter_MapsFieldsAndGermany_OtherTypesGiveNull()
        {
            var provider = Provider(out _);
            // The holder becomes first and last name joined by a space and the city becomes Place;
            // the input names no country, yet DE is set. CreatePrePaidParameter gives null for the
            // same SEPA input.
            var creation = new SepaCreationParameters(PayMethodType.Null, PayMethodMode.Unknown)
            {
                FirstName = "Ada", LastName = "Lovelace", City = "Town", PostalCode = "12345", Gender = Gender.Female, DeviceId = "D1"
            };

            var parameters = Assert.IsType<LogPaySepaExternalParameters>(provider.CreateSepaWebViewParameter(creation));

            Assert.Equal(("Ada Lovelace", "Town", "12345", LogpayCountry.DE, "D1", LogpayPaymethodType.Sepa), (parameters.Holder, parameters.Place, parameters.PostCode, parameters.Country, parameters.DeviceId, parameters.PayMethodType));
            Assert.Null(provider.CreatePrePaidParameter(creation));
        }

        /// <summary>
        /// Male maps to LogpayGender.Male with salutation Herr, while NotProvided maps to Divers
        /// yet gets Frau. Street and number join as "Main St 1", but an empty number leaves
        /// StreetWithNumber null rather than the bare street.
        /// </summary>
        [Theory]
        [InlineData(Gender.Male, "Main St", "1", LogpayGender.Male, "Main St 1", "Herr")]
        [InlineData(Gender.NotProvided, "Main St", "", LogpayGender.Divers, null, "Frau")]
        public void SepaStartRegistration_MapsGenderCountryAndStreet(Gender gender, string street, string number, LogpayGender logpayGender, string streetWithNumber, string salutation)
        {
            var parameters = new LogPaySepaExternalParameters { Gender = gender, Street = street, Housenumber = number, Country = LogpayCountry.DE, Birth = new DateTime(1990, 4, 5) };

            var request = LogPayRequestHelper.GetSepaStartRegistrationModel(parameters, "ok://", "err://");

            // The birth date is split into year, month and day, the country code is lower-case,
            // and the selected pay method is PostpayDirectDebit.
            Assert.Equal((logpayGender, streetWithNumber, "de", 1990, 4, 5, LogPayPayMethods.PostpayDirectDebit), (request.Gender, request.StreetWithNumber, request.CountryCode, request.BirthYear, request.BirthMonth, request.BirthDay, request.SelectedPayMethod));
            // GetSepaStartRegistrationModel also writes Salutation back onto the parameters it was
            // given, so the call changes its input.
            Assert.Equal(salutation, parameters.Salutation);
        }
    }
}
