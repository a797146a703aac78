namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Sent after the user returns from the LogPay registration page.
    /// </summary>
    public class LogPayCompleteRegistrationRequest
    {
        /// <summary>
        /// Registration id returned to TOE backend system by LogPay after
        /// visiting the start url for LogPay registration process
        /// </summary>
        public string LogpayCustomerId { get; set; }        
    }
}
