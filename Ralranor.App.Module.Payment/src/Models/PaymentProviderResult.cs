/*
 * Builds PayResult instances for payment providers through two static factories, keeping the
 * constructor private. Create marks a payment as successful with PayError.NoError and attaches the
 * order and online ticket. CreateError returns a failed result carrying the provider error code,
 * message, display text and exception, with no order or ticket. Every value is forwarded
 * positionally to the PayResult base constructor.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Payment.Models
{
    public class PaymentProviderResult : PayResult
    {
        private PaymentProviderResult(
            bool success,
            PayError payError,
            string pspErrorCode = null,
            string errorMessage = null,
            ITextResource errorMessageCode = null,
            Order order = null,
            OnlineTicketRequest onlineTicket = null,
            Exception exception = null)
            : base(success, payError, pspErrorCode, errorMessage, errorMessageCode, order, onlineTicket, exception)
        { }

        public static PayResult CreateError(
            string errorCode,
            string errorMessage,
            ITextResource errorMessageCode,
            Exception exception,
            PayError? commonPayError = null)
        {
            // Passes CreateTicketFailed and NoValidityFound through unchanged, just as the final
            // return does for any other non-null value.
            if (commonPayError != null &&
                (commonPayError.Value == PayError.CreateTicketFailed || commonPayError.Value == PayError.NoValidityFound))
            {
                return new PaymentProviderResult(
                    false,
                    commonPayError.Value,
                    errorCode,
                    errorMessage,
                    errorMessageCode,
                    null,
                    null,
                    exception);
            }

            // With no common error given, the result falls back to UnknownError; e.g.
            // CreateError("E1", msg, text, ex) yields UnknownError, with "E1" forwarded as the
            // pspErrorCode argument.
            if (commonPayError == null)
            {
                return new PaymentProviderResult(
                    false,
                    PayError.UnknownError,
                    errorCode,
                    errorMessage,
                    errorMessageCode,
                    null,
                    null,
                    exception);
            }

            // Any other value, e.g. PayError.TimeOut, is passed on as the pay error unchanged.
            return new PaymentProviderResult(
                false,
                commonPayError.Value,
                errorCode,
                errorMessage,
                errorMessageCode,
                null,
                null,
                exception);

        }

        /// <summary>
        /// Success result: no error code, message, text or exception, only the order and online
        /// ticket.
        /// </summary>
        public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
        {
            return new PaymentProviderResult(true, PayError.NoError, null, null, null, order, onlineTicket);
        }
    }
}
