namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    /// <summary>
    /// App side of Apple Pay, which also offers guest checkout.
    /// </summary>
    public interface IApplePayPaymentProviderApp : IApplePayPaymentProvider, IGuestCheckoutPaymentProvider
    {
    }
}
