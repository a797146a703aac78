namespace Ralranor.App.Module.Payment.BaseImplementations.ApplePay
{
    /// <summary>
    /// Apple Pay as a pay method of the shop.
    /// </summary>
    public interface IApplePayPaymentProvider : IPaymentProvider
    {
    }
}
