/*
 * Tests how the invoice payment provider builds its pay request and maps web API answers to pay
 * results. Pay stubs IVasWebApi so that CommonPayOrder returns a prepared response, runs the
 * provider once, and hands back both the result and the PayOrderRequest it sent. The success test
 * checks which request fields are carried over; the failure theory checks how each kind of error
 * response is turned into a PayError and a provider error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;

namespace Ralranor.Tests.VASInvoice
{
    public class VASInvoicePaymentProviderTests
    {
        /// <summary>Pays through a web API whose CommonPayOrder answers with the given response; answers the request it was sent.</summary>
        private static (IPayResult result, PayOrderRequest sent) Pay(WebApiResponse<Order, VasWebApiError> response)
        {
            // The stub keeps one reply per method name in Answers and records each invocation,
            // with its arguments, in Calls.
            var webApi = Stub.Create<IVasWebApi>(out var api);
            api.Answers[nameof(IVasWebApi.CommonPayOrder)] = _ => Task.FromResult(response);
            // The pay method ident, reference, order number and invoice flag are expected to
            // reappear one for one in the request sent.
            var payModel = new PaymentProviderPayModel
            {
                PayMethod = new VasWebApiPayMethod { Ident = "INV-1", ExternalReferenceNumber = "EXT" },
                Order = new Order { OrderNumber = 42, Sales = new List<Sale>() },
                SendInvoice = true
            };
            // Blocks on the async Pay, since the helper is synchronous.
            var result = new VASInvoicePaymentProvider(webApi).Pay(payModel).GetAwaiter().GetResult();
            // The request is the first argument of the single recorded CommonPayOrder call.
            return (result, (PayOrderRequest)api.Calls.SingleOrDefault(c => c.Name == nameof(IVasWebApi.CommonPayOrder)).Args?[0]);
        }

        /// <summary>
        /// Only used as the request address inside the canned responses; nothing is sent to it.
        /// </summary>
        private static readonly Uri Uri = new Uri("http://127.0.0.1/");

        [Fact]
        public void Pay_Success_SendsOrderAndKeepsSentTicketInResult()
        {
            var order = new Order();
            var (result, sent) = Pay(WebApiResponse<Order, VasWebApiError>.CreateSuccessResponse(Uri, null, "", HttpStatusCode.OK, order));

            Assert.True(result.Success);
            Assert.Equal(PayError.NoError, result.Error);
            // The order from the response is expected to reach the result as the same instance,
            // not a copy.
            Assert.Same(order, result.Order);
            // The result's ticket is expected to be the very object the provider put into the
            // request.
            Assert.Same(sent.OnlineTicket, result.OnlineTicket);
            Assert.Equal(("INV-1", "EXT", 42L, true), (sent.PaymethodId, sent.ExternalReferenceNumber, sent.OrderNumber, sent.SendInvoice));
            // The confirmation mail flag is expected to stay null rather than false.
            Assert.Null(sent.SendOrderConfirmationMail);
        }

        /// <summary>
        /// Cancellation and a 408 both map to TimeOut, and an HttpRequestException maps to
        /// ConnectionLoss. Any other error maps to UnknownError, and the third-party code from an
        /// error body such as "PSP7" is passed on. Without an error body the code is an empty
        /// string.
        /// </summary>
        public static IEnumerable<object[]> Failures() => new[]
        {
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new TaskCanceledException()), PayError.TimeOut, "" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.RequestTimeout), PayError.TimeOut, "" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(Uri, null, new HttpRequestException("down")), PayError.ConnectionLoss, "" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.BadRequest, new VasWebApiError { ThirdPartyErrorCode = "PSP7" }), PayError.UnknownError, "PSP7" },
            new object[] { WebApiResponse<Order, VasWebApiError>.CreateErrorResponse(Uri, null, HttpStatusCode.InternalServerError), PayError.UnknownError, "" },
        };

        [Theory]
        [MemberData(nameof(Failures))]
        public void Pay_Failure_MapsToPayErrorWithoutOrder(WebApiResponse<Order, VasWebApiError> response, PayError expected, string pspCode)
        {
            var (result, _) = Pay(response);

            Assert.False(result.Success);
            Assert.Equal(expected, result.Error);
            // A missing code is expected as an empty string, not null.
            Assert.Equal(pspCode, result.PspErrorCode);
            Assert.Null(result.Order);
            // Neither the order nor the ticket may leak into a failed result.
            Assert.Null(result.OnlineTicket);
        }
    }
}
