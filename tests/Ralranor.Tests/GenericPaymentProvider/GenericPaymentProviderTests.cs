/*
 * Covers GenericPaymentProvider where it meets the service. The pure mapping methods are called on
 * an instance built without an API. Registration, pay and reserve run against a stubbed
 * IVasWebApi: its Answers supply the service responses, and its Calls log holds the request
 * objects that the tests cast and inspect. The TsType and VasType aliases keep the shop's pay
 * method enum apart from the service's, since the mapping between the two is the main thing
 * checked. Failure cases are driven by the Failures table, each pairing a service response with
 * the expected PayError and provider code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Payment;
using Xunit;
using TsType = Ralranor.App.Module.Ticketing.Contracts.Payment.PayMethodType;
using VasType = Ralranor.App.Module.VasWebApi.Models.Payment.PaymethodType;
using Provider = Ralranor.App.Module.GenericPaymentProvider.GenericPaymentProvider;

namespace Ralranor.Tests.GenericPaymentProvider
{
    public class GenericPaymentProviderTests
    {
        /// <summary>
        /// Loopback address used only to fill the uri of the responses built in this class.
        /// </summary>
        private static readonly Uri Uri = new Uri("http://127.0.0.1/");

        /// <summary>
        /// PspErrorCode comes from the first argument, E1, for PayGenericError and
        /// PayTimeoutErrorBokingCanceled, and from the last argument, T1, otherwise; a null error
        /// becomes UnknownError, so null gives UnknownError with T1.
        /// </summary>
        [Theory]
        [InlineData(PayError.PayGenericError, PayError.PayGenericError, "E1")]
        [InlineData(PayError.PayTimeoutErrorBokingCanceled, PayError.PayTimeoutErrorBokingCanceled, "E1")]
        [InlineData(PayError.TimeOut, PayError.TimeOut, "T1")]
        [InlineData(null, PayError.UnknownError, "T1")]
        public void CreateError_PicksPayErrorAndProviderCode(PayError? given, PayError expected, string pspCode)
        {
            var result = PaymentProviderResult.CreateError("E1", "msg", null, null, given, "T1");

            Assert.False(result.Success);
            Assert.Equal((expected, pspCode, "msg"), (result.Error, result.PspErrorCode, result.ErrorMessage));
        }

        /// <summary>
        /// One shop type can fan out to several service types, as All gives five, and some map to
        /// none, as PayResProvided and AuthAmount give an empty array.
        /// </summary>
        [Theory]
        [InlineData(TsType.PayPal, new[] { VasType.PayPalHostedSys })]
        [InlineData(TsType.PayPalNewCard, new[] { VasType.PayPal })]
        [InlineData(TsType.PayResClientAccount, new[] { VasType.BreBoxCharge })]
        [InlineData(TsType.FcbKKPayment, new[] { VasType.BreBoxCharge })]
        [InlineData(TsType.ISEPayCCNewAccount, new[] { VasType.ISEPayCC })]
        [InlineData(TsType.PaySafteyPayGiropaySofortueberweisung, new[] { VasType.PaySafteyPayIDeal })]
        [InlineData(TsType.All, new[] { VasType.PayPalHostedSys, VasType.PayPal, VasType.PayGiro, VasType.PayCC, VasType.PayDirectDebit })]
        [InlineData(TsType.PayResProvided, new VasType[0])]
        [InlineData(TsType.AuthAmount, new VasType[0])]
        public void ConvertTsPayMethodToVasPayMethod_MapsShopTypeToServiceTypes(TsType type, VasType[] expected)
        {
            // A null API suffices here, since the mapping does not call the service for these
            // types.
            Assert.Equal(expected, new Provider(null).ConvertTsPayMethodToVasPayMethod(type));
        }

        [Fact]
        public void ConvertTsPayMethodToVasPayMethod_UnmappedTypeThrows()
        {
            // A type without a mapping, such as Visa, throws ArgumentOutOfRangeException rather
            // than returning an empty array.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Provider(null).ConvertTsPayMethodToVasPayMethod(TsType.Visa));
        }

        [Fact]
        public async Task StartRegisterPayMethod_SendsBothRedirectKeysMappedTypeAndGermanCountry()
        {
            var api = Stub.Create<IVasWebApi>(out var fake);
            // Only a success URL is set, yet the failure key must still appear with a null value;
            // PayCC maps one to one, and the user country is fixed to DE.
            await new Provider(api).StartRegisterPayMethod(new StartRegistrationParameter { SuccessRedirectUrl = "ok", Type = TsType.PayCC });

            var sent = (StartRegistrationRequest)fake.Calls.Single(c => c.Name == nameof(IVasWebApi.CommonPayMethodStartRegistration)).Args[0];
            Assert.Equal(new Dictionary<string, string> { [PaymentProviderConsts.SuccessfullLinkKey] = "ok", [PaymentProviderConsts.FailureLinkKey] = null },
                         sent.PaymentProviderSpecificParameters);
            Assert.Equal(new[] { VasType.PayCC }, sent.PaymethodTypeChoice);
            Assert.Equal("DE", sent.UserData.IsoCountryCode);
        }

        [Fact]
        public async Task CompletePayMethodRegistration_FlattensTypesInOrder()
        {
            var api = Stub.Create<IVasWebApi>(out var fake);
            await new Provider(api).CompletePayMethodRegistration(new CompleteRegistrationParameter
            {
                PaymethodTypeChoice = new List<TsType> { TsType.GoogleWallet, TsType.PayResClient, TsType.PayPal }
            });

            var sent = (CompleteRegistrationRequest)fake.Calls.Single(c => c.Name == nameof(IVasWebApi.CommonPayMethodCompleteRegistration)).Args[0];
            // The three choices flatten in order: GoogleWallet stays, PayResClient adds nothing
            // and PayPal becomes PayPalHostedSys, giving two entries.
            Assert.Equal(new[] { VasType.GoogleWallet, VasType.PayPalHostedSys }, sent.PaymethodTypeChoice);
        }

        /// <summary>
        /// Both service members answer with the same response, so only the Calls log shows whether
        /// Pay or Reserve reached its own method. The task is waited on synchronously because the
        /// theories that use this helper are void.
        /// </summary>
        private static (IPayResult result, Stub fake) PayOrReserve(WebApiResponse<Order, VasWebApiError> response, bool reserve)
        {
            var api = Stub.Create<IVasWebApi>(out var fake);
            fake.Answers[nameof(IVasWebApi.CommonPayOrder)] = _ => Task.FromResult(response);
            fake.Answers[nameof(IVasWebApi.CommonReserveOrder)] = _ => Task.FromResult(response);
            var payModel = new PaymentProviderPayModel
            {
                PayMethod = new VasWebApiPayMethod { Ident = "PM-1" },
                Order = new Order { OrderNumber = 7, Sales = new List<Sale>() }
            };
            var provider = new Provider(api);
            var result = (reserve ? provider.Reserve(payModel) : provider.Pay(payModel)).GetAwaiter().GetResult();
            return (result, fake);
        }

        [Theory]
        [InlineData(false, nameof(IVasWebApi.CommonPayOrder))]
        [InlineData(true, nameof(IVasWebApi.CommonReserveOrder))]
        public void PayOrReserve_Success_CallsMatchingServiceAndReturnsOrder(bool reserve, string called)
        {
            var order = new Order();
            var (result, fake) = PayOrReserve(WebApiResponse<Order, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, order), reserve);

            // The request must carry pay method PM-1 and order number 7, and its OnlineTicket
            // object is handed back on the result unchanged.
            var sent = (PayOrderRequest)fake.Calls.Single(c => c.Name == called).Args[0];
            Assert.True(result.Success);
            Assert.Equal(PayError.NoError, result.Error);
            Assert.Same(order, result.Order);
            Assert.Same(sent.OnlineTicket, result.OnlineTicket);
            Assert.Equal(("PM-1", 7L), (sent.PaymethodId, sent.OrderNumber));
        }

        /// <summary>
        /// A cancelled task maps to TimeOut and a failed HTTP request to ConnectionLoss, both
        /// without a provider code. For service errors the provider code is mostly the third party
        /// code PSP7. TicketsAddedButPayAfterBookNotPossible instead gives PayGenericError with its
        /// own numeric code as text, and EmptyOrder gives UnknownError with no code.
        /// </summary>
        public static IEnumerable<object[]> Failures() => new[]
        {
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new TaskCanceledException()), PayError.TimeOut, null },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException("down")), PayError.ConnectionLoss, null },
            new object[] { Error((int)ShopError.TicketsAddedButPayAfterBookNotPossible), PayError.PayGenericError, ((int)ShopError.TicketsAddedButPayAfterBookNotPossible).ToString() },
            new object[] { Error((int)ShopError.Unknown), PayError.UnknownError, "PSP7" },
            new object[] { Error((int)PayError.PaymentError), PayError.PaymentError, "PSP7" },
            new object[] { Error((int)ShopError.EmptyOrder), PayError.UnknownError, null },
        };

        /// <summary>
        /// Every error response is a BadRequest carrying PSP7 as the third party code, so
        /// differences in the result come only from the error code.
        /// </summary>
        private static WebApiResponse<Order, VasWebApiError> Error(int code) =>
            WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = code, ThirdPartyErrorCode = "PSP7" });

        [Theory]
        [MemberData(nameof(Failures))]
        public void Pay_Failure_MapsServiceAnswerToPayError(WebApiResponse<Order, VasWebApiError> response, PayError expected, string pspCode)
        {
            var (result, _) = PayOrReserve(response, false);

            Assert.False(result.Success);
            Assert.Equal((expected, pspCode), (result.Error, result.PspErrorCode));
            // None of these failures returns an order.
            Assert.Null(result.Order);
        }
    }
}
