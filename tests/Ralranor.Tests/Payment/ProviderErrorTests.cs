/*
 * Tests how payment providers turn web API responses into pay and registration results. KlarnaPay
 * runs a Klarna provider's Pay against a stubbed CommonPayOrder answer, using an order with one
 * ticket-holder passenger, so each case varies only the response. The Google Pay tests stub
 * RegisterPayMethod in the same way. Backend errors are built by Error as a 400 response carrying
 * a code and message. Timeouts and connection losses come from a 408 status and from a thrown
 * HttpRequestException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.GooglePay;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;

namespace Ralranor.Tests.Payment
{
    public class ProviderErrorTests
    {
        private static readonly Uri Uri = new Uri("http://127.0.0.1/");

        /// <summary>
        /// Wraps a VasWebApiError with the given code and optional message in a BadRequest
        /// response, which is where the providers read backend error codes from.
        /// </summary>
        private static WebApiResponse<T, VasWebApiError> Error<T>(int code, string message = null) where T : class =>
            WebApiResponse<T, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { Code = code, Message = message });

        /// <summary>
        /// Builds a Klarna provider with a null first argument, the stubbed web API and a
        /// configuration of stub texts, then runs Pay synchronously. Setting withPayMethod to false
        /// leaves PayMethod null, so the path without a pay method can be observed. Through fake,
        /// the caller can read the recorded calls.
        /// </summary>
        private static IPayResult KlarnaPay(WebApiResponse<Order, VasWebApiError> response, out Stub fake, bool withPayMethod = true)
        {
            var webApi = Stub.Create<IVasWebApi>(out fake);
            fake.Answers["CommonPayOrder"] = _ => Task.FromResult(response);
            var payModel = new PaymentProviderPayModel
            {
                PayMethod = withPayMethod ? new VasWebApiPayMethod { Ident = "K1" } : null,
                Order = new Order { OrderNumber = 5, Sales = new[] { new Sale { PassengerList = new[] { new PassengerModel { PassengerType = PassengerTypeEnum.TicketHolder } } } } }
            };
            var text = Stub.Create<ITextResource>(out _);
            // Every error text slot shares one stub, so the Klarna tests compare error kinds and
            // PSP codes rather than texts.
            var config = new KlarnaConfiguration { UnknownError = text, InvalidPaymethod = text, ConnectionLossError = text, TimeOutError = text };
            return new KlarnaPaymentProvider(null, config, webApi).Pay(payModel).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Each row holds a response, the PayError expected and the PSP error code expected. Most
        /// backend codes are reported back as their number in text, and PaymentFailed maps to
        /// UnknownError with an empty code. A 408 status and a thrown HttpRequestException are
        /// transport failures: they give TimeOut and ConnectionLoss with an empty code.
        /// </summary>
        public static IEnumerable<object[]> KlarnaFailures() => new[]
        {
            new object[] { Error<Order>((int)PaymentErrors.NoOrderFound), PayError.UnknownError, "8" },
            new object[] { Error<Order>((int)PaymentErrors.PaymentOrConnectionLoss), PayError.ConnectionLoss, ((int)PaymentErrors.PaymentOrConnectionLoss).ToString() },
            new object[] { Error<Order>((int)PaymentErrors.PaymentTimeOut), PayError.MissingPaymethodInApp, ((int)PaymentErrors.PaymentTimeOut).ToString() },
            new object[] { Error<Order>((int)PaymentErrors.PaymentDeactivated), PayError.PaymethodDeactivated, ((int)PaymentErrors.PaymentDeactivated).ToString() },
            new object[] { Error<Order>((int)PaymentErrors.CcNotFound), PayError.MissingPaymethodInApp, ((int)PaymentErrors.CcNotFound).ToString() },
            new object[] { Error<Order>((int)PaymentErrors.PaymentFailed), PayError.UnknownError, "" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.RequestTimeout), PayError.TimeOut, "" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException("down")), PayError.ConnectionLoss, "" },
        };

        [Theory]
        [MemberData(nameof(KlarnaFailures))]
        public void Klarna_Pay_ConvertsBackendErrors(WebApiResponse<Order, VasWebApiError> response, PayError expected, string pspCode)
        {
            var result = KlarnaPay(response, out _);

            Assert.False(result.Success);
            Assert.Equal((expected, pspCode), (result.Error, result.PspErrorCode));
        }

        [Fact]
        public void Klarna_Pay_InvalidSecurityCodePassesBackendMessage()
        {
            // For InvalidSecurityCode the backend message itself becomes ErrorMessage, and no
            // configured text is attached as ErrorMessageCode.
            var result = KlarnaPay(Error<Order>((int)ShopError.InvalidSecurityCode, "bad cvc"), out _);

            Assert.Equal((PayError.InvalidSecurityCode, "bad cvc", (ITextResource)null), (result.Error, result.ErrorMessage, result.ErrorMessageCode));
        }

        [Fact]
        public void Klarna_Pay_SuccessKeepsOrderAndSentTicket_NoPayMethodSendsNothing()
        {
            var order = new Order();
            var result = KlarnaPay(WebApiResponse<Order, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, order), out var fake);
            // Reads back the PayOrderRequest that was actually sent, so that the result's
            // OnlineTicket can be checked to be the same object as the one in the request.
            var sent = (PayOrderRequest)fake.Calls.Find(c => c.Name == "CommonPayOrder").Args[0];

            Assert.True(result.Success);
            Assert.Same(order, result.Order);
            Assert.Same(sent.OnlineTicket, result.OnlineTicket);
            // The request takes PaymethodId from the pay method's Ident and OrderNumber from the
            // order, which is 5 here.
            Assert.Equal(("K1", 5L), (sent.PaymethodId, sent.OrderNumber));

            // Without a pay method, Pay returns null and never calls CommonPayOrder, so the null
            // response passed in is never read.
            Assert.Null(KlarnaPay(null, out var idle, withPayMethod: false));
            Assert.DoesNotContain(idle.Calls, c => c.Name == "CommonPayOrder");
        }

        /// <summary>
        /// Each row pairs a register response with the error and ErrorCode expected. Success gives
        /// NoError, a 408 gives TimeOut and a thrown HttpRequestException gives ConnectionLoss. Any
        /// backend error code, 17 here, becomes UnknownError with that code kept.
        /// </summary>
        public static IEnumerable<object[]> GoogleRegisterResponses() => new[]
        {
            new object[] { WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, new VasWebApiPayMethod { Ident = "G1" }), RegisterPayMethodError.NoError, null },
            new object[] { WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.RequestTimeout), RegisterPayMethodError.TimeOut, null },
            new object[] { WebApiResponse<VasWebApiPayMethod, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException("down")), RegisterPayMethodError.ConnectionLoss, null },
            new object[] { Error<VasWebApiPayMethod>(17), RegisterPayMethodError.UnknownError, 17 },
        };

        [Theory]
        [MemberData(nameof(GoogleRegisterResponses))]
        public async Task GooglePay_GuestCheckoutFinish_ConvertsRegisterResponse(WebApiResponse<VasWebApiPayMethod, VasWebApiError> response, RegisterPayMethodError expected, int? errorCode)
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            fake.Answers["RegisterPayMethod"] = _ => Task.FromResult(response);
            var provider = new GooglePayPaymentProvider(webApi, new GooglePayConfig());

            var result = await provider.GuestCheckoutFinish(new GooglePayGuestCheckoutRegisterPayMethodInfo { Email = "g@example.org", FirstName = "Gia" });
            // The first recorded call is the registration, and its model is checked as well.
            var sent = (RegisterPayMethodModel)fake.Calls[0].Args[0];

            Assert.Equal((expected == RegisterPayMethodError.NoError, expected, errorCode), (result.Success, result.Error, result.ErrorCode));
            // GuestCheckoutFinish registers with the GooglePay card type, the email as AccountId
            // and the first name as Firstname.
            Assert.Equal(((ChargeCardTypeEnum?)ChargeCardTypeEnum.GooglePay, "g@example.org", "Gia"), (sent.ChargeCardType, sent.AccountId, sent.Firstname));
        }

        [Fact]
        public async Task GooglePay_WrongParameterTypes_AreRefusedWithoutWebCall()
        {
            var webApi = Stub.Create<IVasWebApi>(out var fake);
            var provider = new GooglePayPaymentProvider(webApi, new GooglePayConfig());

            var register = await provider.RegisterPayMethod(new PaymentProviderPayMethodParameters());
            var guest = await provider.GuestCheckoutFinish(new GuestCheckoutRegisterPayMethodInfo());

            // Both methods require their Google Pay specific parameter types. The base types given
            // here yield WrongParameterType, and the web API is never called.
            Assert.Equal((RegisterPayMethodError.WrongParameterType, RegisterPayMethodError.WrongParameterType), (register.Error, guest.Error));
            Assert.Empty(fake.Calls);
        }
    }
}
