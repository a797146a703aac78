namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Response object providing the prepaid pay method top up URL at logpay
    /// </summary>
    public class PrepaidTopUpResponse
    {
        /// <summary>
        /// The URL
        /// </summary>
        public string TopUpUrl { get; set; }
    }
}
