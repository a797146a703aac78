namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public class LogPaySepaStartRegistrationResponse
    {
        public string InitialRegistrationUrl { get; set; }
        /// <summary>
        /// the LogPayCustomerId assigned to this sepa registration
        /// </summary>
        public string LogpayCustomerId { get; set; }
        /// <summary>
        /// This is kept separate from LogpayCustomerId; either may be null if unset.
        /// </summary>
        public string LogpayPaymentId { get; set; }
    }
}
