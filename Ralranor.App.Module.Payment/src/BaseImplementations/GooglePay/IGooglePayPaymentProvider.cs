namespace Ralranor.App.Module.Payment.BaseImplementations.GooglePay
{
    /// <summary>
    /// Google Pay supports normal and guest checkout.
    /// </summary>
    public interface IGooglePayPaymentProvider : IPaymentProvider, IGuestCheckoutPaymentProvider
    {
    }
}
