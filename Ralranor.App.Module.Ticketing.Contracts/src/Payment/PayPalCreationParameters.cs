namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Creation of a PayPal pay method; type and mode say which PayPal variant is created.
    /// </summary>
    public class PayPalCreationParameters : PayMethodCreationParameters
    {
        public PayPalCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
        {
        }
    }
}
