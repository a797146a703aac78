/*
 * Immutable result of a checkout pre-purchase step that can only be built through its two factory
 * methods, because the constructor is private. CreateError gives type Failed, the supplied error
 * and an empty string as payment data. CreateSuccess gives NoError together with the caller's
 * result type and optional payment data.
 */
namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
    public class CheckOutPrePurchaseResult
    {
        private CheckOutPrePurchaseResult(CheckOutPrePurchaseResultType resultType, CheckOutPrePurchaseResultError error, object paymentData)
        {
            Success = resultType;
            Error = error;
            PaymentData = paymentData;
        }

        public CheckOutPrePurchaseResultError Error { get; }

        public object PaymentData { get; }

        /// <summary>
        /// Holds a result type rather than a flag: CreateError always sets Failed, while
        /// CreateSuccess stores whatever type it is given.
        /// </summary>
        public CheckOutPrePurchaseResultType Success { get; }

        public static CheckOutPrePurchaseResult CreateError(CheckOutPrePurchaseResultError errorType)
        {
            // Payment data is an empty string here, not null, so a failed result still has a
            // non-null PaymentData.
            return new CheckOutPrePurchaseResult(CheckOutPrePurchaseResultType.Failed, errorType, "");
        }

        public static CheckOutPrePurchaseResult CreateSuccess(CheckOutPrePurchaseResultType resultType, object paymentData = null)
        {
            return new CheckOutPrePurchaseResult(resultType, CheckOutPrePurchaseResultError.NoError, paymentData);
        }
    }
}
