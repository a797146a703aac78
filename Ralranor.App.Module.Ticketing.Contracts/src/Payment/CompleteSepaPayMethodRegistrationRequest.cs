namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// This is the request object for the PayWithSepa action.
    /// </summary>
    public class CompleteSepaPayMethodRegistrationRequest
    {
        /// <summary>
        /// This is named like LogpayCustomerId in LogPaySepaStartRegistrationResponse, which the
        /// start step returns.
        /// </summary>
        public string LogpayCustomerId { get; set; }
    }
}
