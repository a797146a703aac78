/*
 * Braintree provider contract that combines normal and guest-checkout payment, and adds two
 * builders turning creation parameters into PayPal one-time or future-payments parameters.
 */
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Payment
{
    public interface IBraintreePaymentProvider : IPaymentProvider, IGuestCheckoutPaymentProvider
    {
        PayMethodParameters CreatePayPalOneTimeParameters(IPayMethodCreationParameters creationParameters);
        PayMethodParameters CreatePayPalFuturePaymentsParameters(IPayMethodCreationParameters creationParameters);
    }
}
