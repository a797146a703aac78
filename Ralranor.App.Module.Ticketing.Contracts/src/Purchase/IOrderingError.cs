using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;

namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    /// <summary>
    /// Error names the cause; the PSP fields are filled for payment errors.
    /// </summary>
    public interface IOrderingError
    {
        OrderErrors Error { get; }

        /// <summary>
        /// Shopping cart item for which the error occured (if applicable)
        /// </summary>
        IShoppingCartItem FailingItem { get; }

        /// <summary>
        /// Code passed through from the payment service provider.
        /// </summary>
        string PspErrorCode { get; }

        string PaymentErrorMessage { get; }
    }
}
