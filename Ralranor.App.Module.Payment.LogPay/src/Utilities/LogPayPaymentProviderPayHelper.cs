/*
 * Runs the LogPay pay and reservation calls on the web API and maps each response to an
 * IPayResult. PayOrReserve starts a payment or reservation and fills any unset redirect URL with a
 * fixed custom-scheme default. Its answer is a finished order, a redirect to the payment provider
 * that carries a PayId, or an error. CompletePayOrder and CompleteReservationOrder finish a flow
 * by payId and map the answer the same way, but without the redirect case. Every failure goes
 * through LogPayErrorHelper with the shared text configuration.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.LogPay.Utilities
{
    public class LogPayPaymentProviderPayHelper
    {
        protected readonly LogPayTextConfiguration _txtConfig;
        protected readonly IVasWebApi _webApi;

        /// <summary>
        /// PayOrReserve uses these defaults when the caller passes null for the matching URL; they
        /// are fixed at construction.
        /// </summary>
        private readonly string _redirectErrorUrl;
        private readonly string _redirectCancelUrl;
        private readonly string _redirectSuccessUrl;

        public LogPayPaymentProviderPayHelper(IVasWebApi webApi, LogPayTextConfiguration txtConfig)
        {
            _webApi = webApi;
            _txtConfig = txtConfig;
            _redirectSuccessUrl = "logpayredirectsuccess://www.vendor.example";
            _redirectErrorUrl = "logpayredirecterror://www.vendor.example";
            _redirectCancelUrl = "logpayredirectcancel://www.vendor.example";
        }

        /// <summary>
        /// isReservation picks the reserve or the pay endpoint; both take the same request, and
        /// their results are mapped the same way.
        /// </summary>
        public virtual async Task<IPayResult> PayOrReserve(
            PayOrderRequestModel payOrderLogpay,
            ChargeCardTypeEnum type,
            bool isReservation,
            IAuthentication auth,
            CancellationToken ct, string successUrl = null, string cancelUrl = null, string errorUrl = null)
        {
            var orderRequest = new StartPayOrderRequest
            {
                PayOrderRequest = payOrderLogpay,
                SuccessUrl = successUrl ?? _redirectSuccessUrl,
                CancelUrl = cancelUrl ?? _redirectCancelUrl,
                ErrorUrl = errorUrl ?? _redirectErrorUrl,
            };
            var result = isReservation
                ? await _webApi.StartReserveOrderLogPay(orderRequest, auth, ct)
                : await _webApi.StartPayOrderLogPay(orderRequest, auth, ct);

            // A returned order takes precedence over a PSP URL, because the order path is checked
            // first.
            if (result.Success && result.Content?.Order != null)
            {
                // Copies the request's order number into the response only when the response has
                // none and the request's number is positive. For example, a request of 4711 with a
                // response of 0 gives 4711, while a request of -5 is not copied.
                if (payOrderLogpay.OrderNumber != 0 && result.Content.Order.OrderNumber == 0 &&
                    payOrderLogpay.OrderNumber > result.Content.Order.OrderNumber)
                {
                    result.Content.Order.OrderNumber = payOrderLogpay.OrderNumber;
                }

                return LogPayPayResult.Create(result.Content.Order,
                    payOrderLogpay.OnlineTicket);
            }

            // A success with no order but a non-blank UrlToPsp sends the user to the provider;
            // Content is then non-null, so reading PayId without a null check cannot throw.
            if (result.Success && result.Content?.Order == null &&
                !string.IsNullOrWhiteSpace(result.Content?.UrlToPsp))
                return LogPayPayResult.CreateUrlToPsp(result.Content?.UrlToPsp, result.Content?.PspData,
                    result.Content.PayId);

            // Reached on any failure, and also on a success that has neither an order nor a PSP
            // URL.
            return LogPayErrorHelper.EvaluatePayError(result, _txtConfig);
        }

        public async Task<IPayResult> CompletePayOrder(PayOrderRequestModel payOrderLogpay, string payId,
            IAuthentication auth, CancellationToken ct)
        {
            var request = new CompletePayOrderRequest
            {
                PayOrderRequest = payOrderLogpay,
                PayId = payId
            };

            // Unlike PayOrReserve, there is no redirect case here: a success without an order is
            // evaluated as an error.
            var result = await _webApi.CompletePayOrderLogPay(request, auth, ct);
            if (result.Success && result.Content?.Order != null)
                return LogPayPayResult.Create(result.Content.Order, payOrderLogpay.OnlineTicket);

            return LogPayErrorHelper.EvaluatePayError(result, _txtConfig);
        }

        public async Task<IPayResult> CompleteReservationOrder(PayOrderRequestModel payOrderLogpay, string payId,
            IAuthentication auth, CancellationToken ct)
        {
            var request = new CompletePayOrderRequest
            {
                PayOrderRequest = payOrderLogpay,
                PayId = payId
            };

            var result = await _webApi.CompleteReservationOrderLogPay(request, auth, ct);
            if (result.Success && result.Content?.Order != null)
                return LogPayPayResult.Create(result.Content.Order, payOrderLogpay.OnlineTicket);

            return LogPayErrorHelper.EvaluatePayError(result, _txtConfig);
        }
    }
}
