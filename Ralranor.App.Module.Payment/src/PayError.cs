/*
 * Numbers the outcomes of a payment attempt, starting with NoError at 0.
 */
namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Erros that may occur while paying.
    /// </summary>
    public enum PayError
    {
        NoError,
        CreateTicketFailed,
        TimeOut,
        ConnectionLoss,
        UnknownError,
        SaveOrderWhilePayingError,
        PayMethodBlocked,
        CreditCardNotAuthorized,
        /// <summary>
        /// The explicit 9 skips the value 8, so PaymentError is 10 and later members count on from
        /// there.
        /// </summary>
        InternalSaveOrderFailed = 9,
        PaymentError,
        PaymentNotVerified,
        NoValidityFound,
        MissingPaymethodInApp,
        PaymethodDeactivated,
        InvalidSecurityCode,
        PayGenericError,
        PayTimeoutErrorBokingCanceled,
        EmptyBasket,
        /// <summary>
        /// These continue the sequence, with BackendNotPossible at 19; the following line ends with
        /// Timeout, an alias sharing TimeOut's value 2.
        /// </summary>
        BackendNotPossible, InvalidCredentials, InvalidPaymentParameters, NotAvailable, NotImplemented, PayIdNotFound, PaymentDelayed, PspErrorCode, SecurityReason, ValidationError,
        // Names the Google Pay app provider (024) uses.
        PaymentTypeNotAvailable, PaymentDataIsInvalid, InsufficientFunds, Timeout = TimeOut
    }
}
