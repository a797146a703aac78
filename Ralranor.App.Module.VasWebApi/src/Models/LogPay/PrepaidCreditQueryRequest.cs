namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Request object for pay method credit balance query (prepaid only)
    /// </summary>
    public class PrepaidCreditQueryRequest
    {
        /// <summary>
        /// The paymethod id
        /// </summary>
        public string PayMethodId { get; set; }
    }
}
