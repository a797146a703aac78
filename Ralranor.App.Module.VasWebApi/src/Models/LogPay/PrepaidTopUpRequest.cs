namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Request object to get the prepaid pay method top up URL
    /// </summary>
    public class PrepaidTopUpRequest
    {
        /// <summary>
        /// The TOE paymethod ID
        /// </summary>
        public string PayMethodId { get; set; }

        /// <summary>
        /// Where the top-up page returns the user afterwards.
        /// </summary>
        public string SuccessUrl { get; set; }
        public string CancelUrl { get; set; }
    }
}
