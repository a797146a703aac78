/*
 * Abstract, immutable base for payment outcomes: a subclass passes a success flag and an error
 * code, plus any optional details, to the protected constructor, and every value is then exposed
 * through get-only properties.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System;


namespace Ralranor.App.Module.Payment
{
    public abstract class PayResult : IPayResult
    {
        /// <summary>
        /// Only success and error are required; every other argument defaults to null, so a result
        /// carries just the details its subclass supplies. Success and Error are stored
        /// independently, and nothing here checks that they agree.
        /// </summary>
        protected PayResult(bool success, PayError error, string pspErrorCode = null, string errorMessage = null,
            ITextResource errorMessageCode = null, Order order = null, OnlineTicketRequest onlineTicket = null,
            Exception exception = null, string brainTreeErrorCode = null
            )
        {
            Success = success;
            PspErrorCode = pspErrorCode;

            ErrorMessage = errorMessage;
            ErrorMessageCode = errorMessageCode;
            Error = error;
            Order = order;
            OnlineTicket = onlineTicket;
            Exception = exception;
            BrainTreeErrorCode = brainTreeErrorCode;
        }

        public bool Success { get; }
        public string PspErrorCode { get; }
        public string ErrorMessage { get; }
        public ITextResource ErrorMessageCode { get; }
        public PayError Error { get; }
        public Order Order { get; }

        public OnlineTicketRequest OnlineTicket { get; }
        public Exception Exception { get; }
        public string BrainTreeErrorCode { get; }
    }
}
