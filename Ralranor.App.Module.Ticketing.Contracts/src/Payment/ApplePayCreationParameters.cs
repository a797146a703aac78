namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// The account holder's name for a new Apple Pay pay method.
    /// </summary>
    public class ApplePayCreationParameters : PayMethodCreationParameters
    {
        public ApplePayCreationParameters(PayMethodType type, PayMethodMode mode) : base(type, mode)
        {
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
