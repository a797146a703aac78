/*
 * Exposes the payment operations of the partial VasWebApi client as thin asynchronous wrappers
 * that all follow one pattern. Every method builds an endpoint URL with Environment.BuildApiUrl
 * and posts its request model through WebApiAccess.PostWithToken. That post is handed as a lambda
 * to HandleSession along with the caller's IAuthentication, and HandleSession supplies the token
 * argument the post uses. Two route families appear: paths under Payments/LogPay and paths under
 * Payment. No method inspects or changes the result; each returns the WebApiResponse, typed with
 * VasWebApiError, that HandleSession yields.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        /// <summary>
        /// The auth parameter has no default here, unlike the pay-order methods below, so callers
        /// must pass it positionally, though null still compiles. The cancellation token is
        /// captured by the lambda and reaches only PostWithToken, because HandleSession itself is
        /// not given it.
        /// </summary>
        public async Task<WebApiResponse<PrepaidStartRegistrationResponse, VasWebApiError>> LogPayPrepaidStartRegistration(LogPayStartRegistrationRequest startRegistrationRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<PrepaidStartRegistrationResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/PrepaidStartRegistration"), null,
                startRegistrationRequest, token, ct), auth);
        }

        /// <summary>
        /// In this overload without auth, HandleSession receives null as the authentication, and
        /// the CreditCardCompleteRegistration reply is read as VasWebApiPayMethod. A call with only
        /// the request, or with the request and a named ct, resolves here because the other
        /// overload requires an auth argument.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayCreditCardCompleteRegistration(LogPayCompleteRegistrationRequest completeRegistrationRequest,
            CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/CreditCardCompleteRegistration"), null,
                    completeRegistrationRequest, token, ct), null);
        }

        /// <summary>
        /// Posts to the same endpoint as the overload above, but reads the reply as
        /// CompleteRegistrationResponse and forwards the caller's auth. Passing null as the second
        /// argument selects this overload, since null cannot convert to the CancellationToken
        /// struct.
        /// </summary>
        public async Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> LogPayCreditCardCompleteRegistration(LogPayCompleteRegistrationRequest completeRegistrationRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<CompleteRegistrationResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/CreditCardCompleteRegistration"), null,
                completeRegistrationRequest, token, ct), auth);
        }

        /// <summary>
        /// The prepaid completion returns VasWebApiPayMethod, the same result type as the auth-less
        /// credit card overload. The prepaid start step above returns
        /// PrepaidStartRegistrationResponse instead.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayPrepaidCompleteRegistration(PrepaidCompleteRegistrationRequest completeRegistrationRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/PrepaidCompleteRegistration"), null,
                completeRegistrationRequest, token, ct), auth);
        }

        /// <summary>
        /// Here auth is optional, and when it is omitted HandleSession is called with null, as in
        /// the auth-less credit card overload.
        /// </summary>
        public async Task<WebApiResponse<VasWebApiPayMethod, VasWebApiError>> LogPayCompletePayMethodRegistration(LogPayCompletePayMethodRegistrationRequest request
            , IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<VasWebApiPayMethod, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/CompletePayMethodRegistration"), null,
                    request, token, ct), auth);
        }

        /// <summary>
        /// Uses the Payment route family rather than Payments/LogPay, and returns
        /// StartRegistrationResponse rather than the prepaid start's
        /// PrepaidStartRegistrationResponse.
        /// </summary>
        public async Task<WebApiResponse<StartRegistrationResponse, VasWebApiError>> CommonPayMethodStartRegistration(StartRegistrationRequest startRegistrationRequest, IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<StartRegistrationResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/StartRegisterPaymethod"), null,
                    startRegistrationRequest, token, ct), auth);
        }

        /// <summary>
        /// Pairs with CommonPayMethodStartRegistration on the Payment routes. It returns the same
        /// CompleteRegistrationResponse type as the authenticated LogPay credit card completion, so
        /// both replies can be handled alike.
        /// </summary>
        public async Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> CommonPayMethodCompleteRegistration(CompleteRegistrationRequest completeRegistrationRequestRequest,
            IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<CompleteRegistrationResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payment/CompleteRegisterPaymethod"), null,
                    completeRegistrationRequestRequest, token, ct), auth);
        }

        /// <summary>
        /// The top-up and the credit query below both require auth positionally, like the other
        /// prepaid calls.
        /// </summary>
        public async Task<WebApiResponse<PrepaidTopUpResponse, VasWebApiError>> LogPayPrepaidTopUp(PrepaidTopUpRequest topUpRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<PrepaidTopUpResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/PrepaidTopUp"), null,
                    topUpRequest, token, ct), auth);
        }

        /// <summary>
        /// The credit query is sent as a POST body like every call in this class, so the query
        /// model travels in the request body.
        /// </summary>
        public async Task<WebApiResponse<PrepaidCreditQueryResponse, VasWebApiError>> LogPayPrepaidCreditQuery(PrepaidCreditQueryRequest creditQueryRequest,
            IAuthentication auth, CancellationToken ct = default)
        {
            return await HandleSession(
                token => WebApiAccess.PostWithToken<PrepaidCreditQueryResponse, VasWebApiError>(
                    Environment.BuildApiUrl("Payments/LogPay/PrepaidCreditQuery"), null,
                    creditQueryRequest, token, ct), auth);
        }

        /// <summary>
        /// StartPayOrderLogPay and StartReserveOrderLogPay take and return identical types and
        /// differ only in the final path segment, StartPayOrder versus StartReserveOrder. The
        /// endpoint alone therefore decides which operation the server performs.
        /// </summary>
        public async Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> StartPayOrderLogPay(StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<StartPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/StartPayOrder"), null,
                payOrder, token, ct), auth);
        }

        public async Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> StartReserveOrderLogPay(StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<StartPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/StartReserveOrder"), null,
                payOrder, token, ct), auth);
        }

        /// <summary>
        /// The Payment-route CancelPayOrder at the end of the class posts the same request and
        /// response types, but to Payment/CancelPayOrder.
        /// </summary>
        public async Task<WebApiResponse<CancelPayOrderResponse, VasWebApiError>> CancelPayOrderLogPay(CancelPayOrderRequest cancelPayOrderRequest,
            IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<CancelPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/CancelPayOrder"), null,
                cancelPayOrderRequest, token, ct), auth);
        }

        /// <summary>
        /// Shares its request and response types with CompleteReservationOrderLogPay, and the two
        /// differ only in the final path segment.
        /// </summary>
        public async Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> CompletePayOrderLogPay(CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<CompletePayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/CompletePayOrder"), null,
                payOrder, token, ct), auth);
        }

        /// <summary>
        /// Choosing this method over CompletePayOrderLogPay is the only thing that sends a
        /// completion to the CompleteReservationOrder endpoint.
        /// </summary>
        public async Task<WebApiResponse<CompletePayOrderResponse, VasWebApiError>> CompleteReservationOrderLogPay(CompletePayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            return await HandleSession(token => WebApiAccess.PostWithToken<CompletePayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payments/LogPay/CompleteReservationOrder"), null,
                payOrder, token, ct), auth);
        }

        /// <summary>
        /// Start of the PayOrder process. 
        /// </summary>
        /// <param name="payOrder">StartPayOrderRequest model</param>
        /// <param name="auth">Authentication model that use to call API</param>
        /// <param name="ct">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        public async Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> PaymentStartPayOrder(StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            // Takes the same request and response types as StartPayOrderLogPay but posts under the
            // Payment prefix instead of Payments/LogPay.
            return await HandleSession(token => WebApiAccess.PostWithToken<StartPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payment/StartPayOrder"), null,
                payOrder, token, ct), auth);
        }

        /// <summary>
        /// Start of the Order Reservation process. 
        /// </summary>
        /// <param name="payOrder">StartPayOrderRequest model</param>
        /// <param name="auth">Authentication model that use to call API</param>
        /// <param name="ct">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        public async Task<WebApiResponse<StartPayOrderResponse, VasWebApiError>> PaymentStartReserveOrder(StartPayOrderRequest payOrder, IAuthentication auth = null, CancellationToken ct = default)
        {
            // This is the Payment-route twin of StartReserveOrderLogPay. Omitting auth leaves it
            // null, and HandleSession then receives null.
            return await HandleSession(token => WebApiAccess.PostWithToken<StartPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payment/StartReserveOrder"), null,
                payOrder, token, ct), auth);
        }

        /// <summary>
        /// Cancel of the PayOrder process. 
        /// </summary>
        /// <param name="cancelPayOrderRequest">model of CancelPayOrderRequest</param>
        /// <param name="auth">Authentication model that use to call API</param>
        /// <param name="ct">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        public async Task<WebApiResponse<CancelPayOrderResponse, VasWebApiError>> CancelPayOrder(CancelPayOrderRequest cancelPayOrderRequest, IAuthentication auth = null, CancellationToken ct = default)
        {
            // This is the Payment-route twin of CancelPayOrderLogPay, posting the same
            // CancelPayOrderRequest to Payment/CancelPayOrder.
            return await HandleSession(token => WebApiAccess.PostWithToken<CancelPayOrderResponse, VasWebApiError>(
                Environment.BuildApiUrl("Payment/CancelPayOrder"), null,
                cancelPayOrderRequest, token, ct), auth);
        }
    }
}
