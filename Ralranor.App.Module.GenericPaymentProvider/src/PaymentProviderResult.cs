/*
 * Builds PayResult objects for payment-provider calls through two factories over a private
 * constructor: Create for a successful order with its online ticket request, and CreateError for
 * failures, which picks the PayError and decides which code becomes the PSP error code.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System;

namespace Ralranor.App.Module.GenericPaymentProvider
{
    /// <summary>
    /// Represents the result of a payment call through the payment provider
    /// </summary>
    public class PaymentProviderResult : PayResult
    {
        /// <summary>
        /// Private so results come only from the factories; every argument is handed to PayResult
        /// by name.
        /// </summary>
        private PaymentProviderResult(bool success, PayError payError, string pspErrorCode = null, string errorMessage = null,
                                            ITextResource errorMessageCode = null, Order order = null, OnlineTicketRequest onlineTicket = null, Exception exception = null)
                  : base(success:success, error:payError, pspErrorCode:pspErrorCode, errorMessage:errorMessage, 
                        errorMessageCode:errorMessageCode, order:order, onlineTicket:onlineTicket, exception:exception)
        {
        }

        public static PayResult CreateError(string errorCode, string errorMessage, ITextResource errorMessageCode, 
            Exception exception, PayError? commonPayError = null, string thirdPartyErrorCode = null)
        {
            if (commonPayError != null)
            {
                // For PayGenericError and PayTimeoutErrorBokingCanceled the errorCode argument
                // becomes pspErrorCode and thirdPartyErrorCode is dropped; in all other cases
                // thirdPartyErrorCode is used and errorCode is dropped.
                if (commonPayError.Value == PayError.PayGenericError)
                {
                    return new PaymentProviderResult(success:false, payError:PayError.PayGenericError, pspErrorCode:errorCode, errorMessage:errorMessage, errorMessageCode: errorMessageCode, exception: exception);
                }
                if (commonPayError.Value == PayError.PayTimeoutErrorBokingCanceled)
                {
                    return new PaymentProviderResult(success:false, payError:PayError.PayTimeoutErrorBokingCanceled, pspErrorCode:errorCode, errorMessage:errorMessage,  errorMessageCode: errorMessageCode, exception: exception);
                }
            }
            // A missing error type becomes UnknownError: CreateError("", "UnknownError", null, ex,
            // null) yields success false, UnknownError and a null PSP code.
            if (commonPayError == null)
            {
                return new PaymentProviderResult(success:false, payError:PayError.UnknownError, pspErrorCode:thirdPartyErrorCode, errorMessage:errorMessage, errorMessageCode:errorMessageCode, exception: exception);
            }
            // Any other value, such as TimeOut or ConnectionLoss, passes through unchanged.
            return new PaymentProviderResult(success:false, payError:commonPayError.Value, pspErrorCode:thirdPartyErrorCode, errorMessage:errorMessage, errorMessageCode: errorMessageCode, exception: exception);
        }

        /// <summary>
        /// A success result carries PayError.NoError and no error fields.
        /// </summary>
        public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
        {
            return new PaymentProviderResult(success:true, payError:PayError.NoError, onlineTicket:onlineTicket, order:order);
        }
    }
}
