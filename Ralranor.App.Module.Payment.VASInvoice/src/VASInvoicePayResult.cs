using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Module.Payment.VASInvoice
{
    public class VASInvoicePayResult : PayResult
    {
        private VASInvoicePayResult(bool success, PayError payError, string errorCode = null,
            string errorMessage = null, ITextResource errorMessageCode = null,
            Order order = null, OnlineTicketRequest onlineTicket = null,
            Exception exception = null, string brainTreeErrorCode = null)
            : base(success, payError, errorCode, errorMessage, errorMessageCode, order, onlineTicket, exception, brainTreeErrorCode)
        {
        }

        /// <summary>
        /// A given commonPayError is used as is; without one the result is always
        /// PayError.UnknownError. Order and ticket stay null on every error.
        /// </summary>
        public static PayResult CreateError(
            string errorCode,
            string errorMessage,
            ITextResource errorMessageCode,
            Exception exception,
            PayError? commonPayError = null)
        {
            return commonPayError.HasValue
                ? new VASInvoicePayResult(false, commonPayError.Value, errorCode, errorMessage, errorMessageCode, null, null, exception)
                : new VASInvoicePayResult(false, PayError.UnknownError, errorCode, errorMessage, errorMessageCode, null, null, exception);
        }

        /// <summary>
        /// Success results always carry PayError.NoError and no error code, message or exception.
        /// </summary>
        public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
        {
            return new VASInvoicePayResult(true, payError: PayError.NoError, order: order, onlineTicket: onlineTicket);
        }
    }
}
