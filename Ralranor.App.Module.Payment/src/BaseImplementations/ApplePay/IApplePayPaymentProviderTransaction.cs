namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    /// <summary>
    /// Marks a provider that carries out the payment transaction of an Apple Pay pay method.
    /// </summary>
    public interface IApplePayPaymentProviderTransaction
    {
    }
}
