namespace Ralranor.App.Module.Payment.LogPay
{
    /// <summary>
    /// LogPay as a pay method provider of the shop; the app registers it under this interface.
    /// </summary>
    public interface ILogPayPaymentProvider : IPaymentProvider
    {
    }
}
