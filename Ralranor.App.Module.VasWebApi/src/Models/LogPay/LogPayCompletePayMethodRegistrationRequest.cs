namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Request object to complete LogPay registration add a new pay method.
    /// </summary>
    public class LogPayCompletePayMethodRegistrationRequest
    {
        /// <summary>
        /// Registration id returned to logpay shop system by LogPay after
        /// visiting the start url for LogPay registration process
        /// </summary>
        public string LogpayCustomerId { get; set; }

        /// <summary>
        /// Pay method type ("creditcard" or "sepadirectdebit" for now)
        /// </summary>
        public LogPayPayMethods? SelectedPayMethod { get; set; }

        /// <summary>
        /// Holder name of the given pay method
        /// </summary>
        public string Holder { get; set; }
    }
}
