/*
 * Error from completing a pay method registration: a CompleteRegistrationError plus the PSP's
 * error code and message.
 */
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface ICompletePayMethodError
    {
        CompleteRegistrationError Error { get; }

        string PspErrorCode { get; }

        string PaymentErrorMessage { get; }
    }
}
