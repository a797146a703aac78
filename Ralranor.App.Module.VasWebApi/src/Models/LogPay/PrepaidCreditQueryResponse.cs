namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Response object for pay method balance query (prepaid only)
    /// </summary>
    public class PrepaidCreditQueryResponse
    {
        /// <summary>
        /// The credit
        /// </summary>
        public decimal Credit { get; set; }

        /// <summary>
        /// The credit currency
        /// </summary>
        public string Currency { get; set; }
    }
}
