/*
 * Builds Google Pay payment results through two factories over a private constructor. A success
 * always carries PayError.NoError and the given order and ticket. A failure always carries a pay
 * error, an optional exception, and no order or ticket.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System;

namespace Ralranor.App.Module.Payment.GooglePay
{
    public class GooglePayPayResult : PayResult
    {
        /// <summary>
        /// Private, so results can only come from Create and CreateError, which keep the success
        /// flag and the error fields consistent.
        /// </summary>
        private GooglePayPayResult(bool success, PayError payError, string errorCode = null, string errorMessage = null, ITextResource errorMessageCode = null, Order order = null, OnlineTicketRequest onlineTicket = null, Exception exception = null) :
            base(success, payError, errorCode, errorMessage, errorMessageCode, order, onlineTicket, exception)
        {
        }

        /// <summary>
        /// When no common pay error is given, the result falls back to PayError.UnknownError. An
        /// error result never carries an order or a ticket.
        /// </summary>
        public static PayResult CreateError(string errorCode, string errorMessage, ITextResource errorMessageCode, Exception exception, PayError? commonPayError = null)
        {
            return new GooglePayPayResult(false, commonPayError ?? PayError.UnknownError, errorCode, errorMessage, errorMessageCode, null, null, exception);
        }

        /// <summary>
        /// The success result has no error code, message or exception, and the order and ticket are
        /// passed through as given, even if null.
        /// </summary>
        public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
        {
            return new GooglePayPayResult(true, PayError.NoError, null, null, null, order, onlineTicket, null);
        }

    }
}
