namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// The client opens InitialRegistrationUrl and later sends LogpayCustomerId back to complete.
    /// </summary>
    public class LogPayStartRegistrationResponse
    {
        /// <summary>
        /// The issued LogPay registration url
        /// </summary>
        public string InitialRegistrationUrl { get; set; }

        /// <summary>
        /// The issued LogPay registration id for the customer
        /// </summary>
        public string LogpayCustomerId { get; set; }
    }
}
