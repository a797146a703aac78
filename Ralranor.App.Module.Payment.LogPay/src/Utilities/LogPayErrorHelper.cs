/*
 * Turns failed web API responses into the app's error values for credit queries, payments,
 * pay-method registrations and prepaid top-ups. Every evaluator checks transport problems first: a
 * timeout, then an exception whose type is exactly HttpRequestException, which counts as
 * connection loss. A subclass of that exception does not match, because GetType is compared for
 * equality. Pay and registration errors then look at the service error and, through
 * LogpayErrorCodeConverter, produce a message in the configured language from the third-party
 * error code.
 */
using System.Net.Http;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi;

namespace Ralranor.App.Module.Payment.LogPay.Utilities
{
    public static class LogPayErrorHelper
    {
        /// <summary>
        /// The result element is null on every path, so only the error element carries information.
        /// </summary>
        public static (CreditQueryResult result, CreditQueryError error) EvaluateCreditQueryError(WebApiResponse<PrepaidCreditQueryResponse, VasWebApiError> creditQueryResponse)
        {

            if (creditQueryResponse.IsTimeoutError())
                return (null, CreditQueryError.TimeOut);

            if (creditQueryResponse.Exception?.GetType() == typeof(HttpRequestException))
                return (null, CreditQueryError.ConnectionLoss);

            return (null, CreditQueryError.UnknownError);
        }

        /// <summary>
        /// Checks run in this order: null response, timeout, connection loss, invalid online ticket
        /// data, empty basket, any other service error, and finally a generic unknown error. The
        /// two service-code cases pass the numeric code as text together with the service message.
        /// </summary>
        public static PayResult EvaluatePayError<T>(WebApiResponse<T, VasWebApiError> result, LogPayTextConfiguration txtConfig) where T : class
        {
            if (result == null)
                return LogPayPayResult.CreateError(errorCode: "", errorMessage: null, errorMessageCode: txtConfig.UnknownError, exception: null);

            if (result.IsTimeoutError())
                return LogPayPayResult.CreateError(errorCode: "", errorMessage: null, errorMessageCode: txtConfig.TimeOutError, exception: result.Exception, commonPayError: PayError.TimeOut);

            if (result.Exception?.GetType() == typeof(HttpRequestException))
                return LogPayPayResult.CreateError(errorCode: "", errorMessage: null, errorMessageCode: txtConfig.ConnectionLossError, exception: result.Exception, commonPayError: PayError.ConnectionLoss);

            if (result.Error?.Code == (int)ShopError.InvalidOnlineTicketData)
                return LogPayPayResult.CreateError(errorCode: result.Error.Code.ToString(), errorMessage: result.Error.Message, errorMessageCode: null, exception: result.Exception, commonPayError: PayError.CreateTicketFailed);

            if (result.Error?.Code == (int)PaymentErrors.EmptyBasket)
                return LogPayPayResult.CreateError(errorCode: result.Error.Code.ToString(), errorMessage: result.Error.Message, errorMessageCode: null, exception: result.Exception, commonPayError: PayError.EmptyBasket);

            if (result.Error != null)
            {
                // The raw service code is cast to LogPayErrors only when the response is not
                // marked successful. Only three codes map to a common error. For example, a
                // PayMethodTypeIsBlocked code gives PayMethodBlocked, while an unmapped code
                // leaves commonError null, which CreateError reports as UnknownError.
                var logpayError = result.Success ? (LogPayErrors?)null : ((LogPayErrors?)result.Error.Code);
                var errorCode = result.Error.ThirdPartyErrorCode;
                var errorMessage = LogpayErrorCodeConverter.GetErrorMessage(errorCode, txtConfig.Language, result.Exception);
                PayError? commonError = null;

                if (logpayError != null)
                {
                    if (logpayError == LogPayErrors.CreateTicketFailed)
                        commonError = PayError.CreateTicketFailed;
                    else if (logpayError == LogPayErrors.CreditCardNotAuthorized)
                        commonError = PayError.CreditCardNotAuthorized;
                    else if (logpayError == LogPayErrors.PayMethodTypeIsBlocked)
                        commonError = PayError.PayMethodBlocked;
                }
                return LogPayPayResult.CreateError(errorCode: errorCode, errorMessage: errorMessage, errorMessageCode: null, exception: result.Exception, commonPayError: commonError);
            }
            // Reached when there is no service error and no transport problem. The response
            // exception, if any, stays attached to the result.
            return LogPayPayResult.CreateError(errorCode: "", errorMessage: null, errorMessageCode: txtConfig.UnknownError, exception: result.Exception);
        }

        /// <summary>
        /// Timeout and connection loss use the registration error text and pass along the service
        /// code. A non-blank third-party code whose converted text is also non-blank yields
        /// LogPaySpecificError, carrying only that text. Everything else becomes UnknownError with
        /// the service message and the generic text.
        /// </summary>
        public static IRegisterPayMethodResult EvaluateRegisterPayMethodError<T>(WebApiResponse<T, VasWebApiError> result, LogPayTextConfiguration txtConfig) where T : class
        {
            if (result.IsTimeoutError())
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.TimeOut, null, txtConfig.WebApiRegisterError, result.Error?.Code);

            if (result.Exception?.GetType() == typeof(HttpRequestException))
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.ConnectionLoss, null, txtConfig.WebApiRegisterError, result.Error?.Code);

            var errorCode = result.Error?.ThirdPartyErrorCode;
            if (!string.IsNullOrWhiteSpace(errorCode))
            {
                var errorText = LogpayErrorCodeConverter.GetErrorMessage(errorCode, txtConfig.Language, result.Exception);
                if (!string.IsNullOrWhiteSpace(errorText))
                {
                    return RegisterPayMethodResult.CreateError(RegisterPayMethodError.LogPaySpecificError, errorText, null, null);
                }
            }


            return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, result.Error?.Message, txtConfig.UnknownError, null);
        }

        /// <summary>
        /// Returns only the error category. Any failure other than a timeout or connection loss
        /// becomes UnknownError.
        /// </summary>
        public static TopUpError EvaluateTopUpError(WebApiResponse<PrepaidTopUpResponse, VasWebApiError> topUpResult)
        {
            if (topUpResult.IsTimeoutError())
                return TopUpError.TimeOut;

            if (topUpResult.Exception?.GetType() == typeof(HttpRequestException))
                return TopUpError.ConnectionLoss;

            return TopUpError.UnknownError;
        }
    }
}
