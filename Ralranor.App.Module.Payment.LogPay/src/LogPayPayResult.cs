/*
 * Builds the results that the LogPay payment flow returns. A private constructor passes the common
 * success, error, order and ticket fields to PayResult and adds the fields for a redirect to the
 * payment service provider page. Callers use the three static factories instead. One maps an error
 * code and an optional common error to a failed result, one wraps a finished order with its online
 * ticket, and one carries the redirect URL, data and PayId for a 3-D Secure step. None of the
 * factories passes OrderNumber, so results made by them carry 0.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment.LogPay
{
    public class LogPayPayResult : PayResult, IThreeDSPayResult
    {
        public string UrlToPsp { get; set; }
        public string PspData { get; set; }
        public string PayId { get; set; }
        public long OrderNumber { get; set; }

        private LogPayPayResult(bool success, PayError payError, string pspErrorCode = null, string errorMessage = null, ITextResource errorMessageCode = null, Order order = null, OnlineTicketRequest onlineTicket = null, Exception exception = default(Exception), string urlToPsp = null, string pspData = null, string payId = null, long orderNumber =0) : base(success, payError, pspErrorCode, errorMessage, errorMessageCode, order, onlineTicket, exception)
        {
            UrlToPsp = urlToPsp;
            PspData = pspData;
            PayId = payId;
            OrderNumber = orderNumber;
        }

        /// <summary>
        /// The checks run in a fixed order. CreateTicketFailed wins first. Next, an errorCode equal
        /// to the decimal text of PaymentErrors.EmptyBasket gives EmptyBasket, whatever other
        /// commonPayError was passed. A null commonPayError gives UnknownError, and any other value
        /// passes through unchanged. For example, errorCode "" with PayError.TimeOut yields a
        /// TimeOut result.
        /// </summary>
        public static PayResult CreateError(string errorCode, string errorMessage, ITextResource errorMessageCode, Exception exception, PayError? commonPayError = null)
        {
            if (commonPayError != null && commonPayError == PayError.CreateTicketFailed)
                return new LogPayPayResult(false, PayError.CreateTicketFailed, pspErrorCode: errorCode, errorMessage: errorMessage, errorMessageCode: errorMessageCode, exception: exception);
            else if (errorCode == PaymentErrors.EmptyBasket.ToString("D"))
                return new LogPayPayResult(false, PayError.EmptyBasket, pspErrorCode: errorCode, errorMessage: errorMessage, errorMessageCode: errorMessageCode, exception: exception);
            else if (commonPayError == null)
                return new LogPayPayResult(false, PayError.UnknownError, pspErrorCode: errorCode, errorMessage: errorMessage, errorMessageCode: errorMessageCode, exception: exception);
            else
                return new LogPayPayResult(false, commonPayError.Value, pspErrorCode: errorCode, errorMessage: errorMessage, errorMessageCode: errorMessageCode, exception: exception);
        }

        public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
        {
            return new LogPayPayResult(true, PayError.NoError, order: order, onlineTicket: onlineTicket);
        }

        /// <summary>
        /// Counts as a success with NoError but holds no order or ticket. The caller gets only the
        /// redirect data and the PayId that a later completion call refers to.
        /// </summary>
        public static PayResult CreateUrlToPsp(string urlToPsp, string pspData, string payId)
        {
            return new LogPayPayResult(true, PayError.NoError, urlToPsp: urlToPsp, pspData: pspData, payId: payId);
        }
    }
}
