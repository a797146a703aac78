namespace Ralranor.App.Module.Payment.Klarna
{
    /// <summary>
    /// Klarna as a pay method of the shop.
    /// </summary>
    public interface IKlarnaPaymentProvider : IPaymentProvider
    {
    }
}
