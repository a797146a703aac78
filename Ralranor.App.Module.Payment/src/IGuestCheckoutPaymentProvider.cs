using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Guest checkout has two steps: GuestCheckoutStart gathers payment info, then
    /// GuestCheckoutFinish registers it.
    /// </summary>
    public interface IGuestCheckoutPaymentProvider
    {
        /// <summary>
        /// Starts a guest checkout.
        /// </summary>
        /// <param name="parameters">Some parameters the PaymentProvider needs for starting e.g. the input email address.</param>
        /// <param name="ct">To cancel.</param>
        /// <returns>Instance of <see cref="IGuestCheckOutPayMethodResult"/> containing the info needed to finish the guest checkout.</returns>
        Task<IGuestCheckOutPayMethodResult> GuestCheckoutStart(PayMethodParameters parameters, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Finishes the register process of a pre-initiated guest-checkout.
        /// </summary>
        /// <param name="payMethodParams">Parameters used to process the payment method.</param>
        /// <param name="ct">Cancellation token.</param>
        Task<IRegisterPayMethodResult> GuestCheckoutFinish(IGuestCheckoutRegisterPayMethodInfo payMethodParams, CancellationToken ct = default(CancellationToken));

    }
}
