namespace Ralranor.App.Module.Payment.VASInvoice
{
    /// <summary>
    /// Provider for paying by invoice; registered in the app and mapped to the invoice pay method.
    /// </summary>
    public interface IVASInvoicePaymentProvider : IPaymentProvider
    {
    }
}
