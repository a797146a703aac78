/*
 * Starts a LogPay pay or reservation order and, when the start call returns a UrlToPsp instead of
 * an order, finishes it through a web view. PayOrReserve sends the start request with the caller's
 * redirect URLs or the helper's own. It returns a result directly when the response already holds
 * an order. Otherwise PayOrReserveThreeDSResult opens the UrlToPsp and then either completes the
 * order on a success redirect or cancels it on an error or cancel redirect. The same isReservation
 * flag chooses between the reserve and pay variants of both the start and complete calls. Web API
 * failures are mapped by LogPayErrorHelper, and web view outcomes are mapped to fixed texts from
 * the text configuration.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPay.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.LogPayApp.Utilities
{
    public class LogPayPaymentProviderPayHelperApp : LogPayPaymentProviderPayHelper
    {
        /// <summary>
        /// Opens the UrlToPsp page; PayOrReserveThreeDSResult calls it without a null check.
        /// </summary>
        private readonly IWebViewTask _webViewTask;
        private readonly string _redirectErrorUrl;
        private readonly string _redirectCancelUrl;
        private readonly string _redirectSuccessUrl;

        public LogPayPaymentProviderPayHelperApp(
            IVasWebApi webApi,
            IWebViewTask webViewTask,
            LogPayTextConfiguration txtConfig,
            string redirectSuccessUrl,
            string redirectCancelUrl,
            string redirectErrorUrl) : base( webApi, txtConfig)
        {
            _webViewTask = webViewTask;
            _redirectSuccessUrl = redirectSuccessUrl;
            _redirectCancelUrl = redirectCancelUrl;
            _redirectErrorUrl = redirectErrorUrl;
        }
        
        /// <summary>
        /// A null redirect URL parameter falls back to the construction-time URL; per-call values
        /// go only into the start request, while the web view checks compare against the
        /// construction-time URLs.
        /// </summary>
        public override async Task<IPayResult> PayOrReserve(PayOrderRequestModel payOrderLogpay,
            ChargeCardTypeEnum type, bool isReservation, IAuthentication auth, 
            CancellationToken ct, string successUrl = null, string cancelUrl = null,
            string errorUrl = null)
        {
            var startPayOrderRequest = new StartPayOrderRequest()
            {
                PayOrderRequest = payOrderLogpay,
                SuccessUrl = successUrl ?? _redirectSuccessUrl,
                CancelUrl = cancelUrl ?? _redirectCancelUrl,
                ErrorUrl = errorUrl ?? _redirectErrorUrl
            };

            // isReservation selects the reserve or pay start endpoint; the same flag later selects
            // the matching complete endpoint.
            var startPayOrderResult = isReservation
                ? await _webApi.StartReserveOrderLogPay(startPayOrderRequest, auth, ct)
                : await _webApi.StartPayOrderLogPay(startPayOrderRequest, auth, ct);
            if (startPayOrderResult.Success)
            {
                if (startPayOrderResult.Content?.Order != null)
                {
                    // The request's order number is copied only when the returned order has 0 and
                    // the request's number is positive. For example, request 4711 with response 0
                    // yields 4711, while request 4711 with response 12 keeps 12.
                    if (payOrderLogpay.OrderNumber != 0
                        && startPayOrderResult.Content.Order.OrderNumber == 0
                        && payOrderLogpay.OrderNumber >
                        startPayOrderResult.Content.Order.OrderNumber)
                    {
                        startPayOrderResult.Content.Order.OrderNumber = payOrderLogpay.OrderNumber;
                    }

                    return LogPayPayResult
                        .Create(startPayOrderResult.Content.Order, payOrderLogpay.OnlineTicket);
                }
            }

            // Handles a success without an order: only a non-blank UrlToPsp leads into the web
            // view flow, and a success with neither goes to the error helper.
            if (startPayOrderResult.Success)
            {
                if (startPayOrderResult.Content?.Order == null)
                {
                    if (!string.IsNullOrWhiteSpace(startPayOrderResult.Content?.UrlToPsp))
                    {
                        var result = await PayOrReserveThreeDSResult(payOrderLogpay, type, isReservation, auth, ct,
                            startPayOrderRequest, startPayOrderResult);
                        return result;
                    }
                }
            }

            return LogPayErrorHelper.EvaluatePayError(startPayOrderResult, _txtConfig);
        }

        private async Task<IPayResult> PayOrReserveThreeDSResult(PayOrderRequestModel payOrderLogpay,
            ChargeCardTypeEnum type, bool isReservation, IAuthentication auth, CancellationToken ct,
            StartPayOrderRequest startPayOrderRequest, WebApiResponse<
                Ralranor.App.Module.VasWebApi.Models.ProductSearch.StartPayOrderResponse,
                VasWebApiError> startPayOrderResult)
        {
            // All three construction-time redirect URLs are watched here, whereas registration
            // watches only success and error.
            var redirectSchemes = new List<string>
            {
                _redirectSuccessUrl,
                _redirectCancelUrl,
                _redirectErrorUrl
            };
            // Visa, MasterCard, Amex and Diners share the credit card title; unlisted types get a
            // null title.
            var textResource = type switch
            {
                ChargeCardTypeEnum.Sepa       => _txtConfig.SepaTitle,
                ChargeCardTypeEnum.CreditCard => _txtConfig.CreditCardTitle,
                ChargeCardTypeEnum.Visa       => _txtConfig.CreditCardTitle,
                ChargeCardTypeEnum.MasterCard => _txtConfig.CreditCardTitle,
                ChargeCardTypeEnum.Amex       => _txtConfig.CreditCardTitle,
                ChargeCardTypeEnum.Diners     => _txtConfig.CreditCardTitle,
                ChargeCardTypeEnum.Prepaid    => _txtConfig.PrepaidTitle,
                _                             => null
            };
            var paymentResult = await _webViewTask.OpenUrl(
                startPayOrderResult.Content?.UrlToPsp,
                textResource,
                redirectSchemes,
                false
            );

            // Only a success redirect triggers the complete call, which reuses the original pay
            // order request and the PayId from the start response.
            if (paymentResult.ResultNavigationUrl.StartsWith(_redirectSuccessUrl, StringComparison.Ordinal))
            {
                var completePayOrderRequest = new CompletePayOrderRequest()
                {
                    PayOrderRequest = startPayOrderRequest.PayOrderRequest,
                    PayId = startPayOrderResult.Content.PayId
                };
                var completePayOrderResult = isReservation
                    ? await _webApi.CompleteReservationOrderLogPay(completePayOrderRequest, auth, ct)
                    : await _webApi.CompletePayOrderLogPay(completePayOrderRequest, auth, ct);
                if (completePayOrderResult.Success)
                {
                    if (completePayOrderResult.Content?.Order != null)
                    {
                        return LogPayPayResult
                            .Create(completePayOrderResult.Content.Order, payOrderLogpay.OnlineTicket);
                    }
                }

                // A failed complete call, or one without an order, is mapped by the error helper
                // in the same way as a failed start.
                return LogPayErrorHelper.EvaluatePayError(completePayOrderResult, _txtConfig);
            }

            // Error and cancel redirects both cancel the order by the request's order number
            // before returning, and differ only in reason text and user message; the cancel call's
            // response is not inspected.
            if (paymentResult.ResultNavigationUrl.StartsWith(_redirectErrorUrl, StringComparison.Ordinal))
            {
                var cancelPayOrderRequest = new CancelPayOrderRequest()
                {
                    OrderNumber = payOrderLogpay.OrderNumber,
                    CancellationReason = "Redirected to error url"
                };

                await _webApi.CancelPayOrderLogPay(cancelPayOrderRequest, auth, ct);

                return LogPayPayResult.CreateError("", null, _txtConfig.SecurityCheckFailed, null);
            }

            if (paymentResult.ResultNavigationUrl.StartsWith(_redirectCancelUrl, StringComparison.Ordinal))
            {
                var cancelPayOrderRequest = new CancelPayOrderRequest()
                {
                    OrderNumber = payOrderLogpay.OrderNumber,
                    CancellationReason = "Redirected to cancel url"
                };

                await _webApi.CancelPayOrderLogPay(cancelPayOrderRequest, auth, ct);

                return LogPayPayResult.CreateError("", null, _txtConfig.SecurityCheckCancelled, null);
            }

            // Status is examined only after no redirect prefix matched; anything else yields the
            // unknown error text.
            if (paymentResult.Status == WebViewResultStatus.FailedToOpenUrl)
                return LogPayPayResult.CreateError("", null, _txtConfig.NoBrowserFoundError, null);

            return LogPayPayResult.CreateError("", null, _txtConfig.UnknownError, null);
        }
    }
}
