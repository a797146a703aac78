namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// Representation of a tariff point
    /// </summary>
    public class TravelEnquiryTariffPointIdentification
    {
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Short Description
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Tariff point number
        /// </summary>
        public string Ident { get; set; }
        /// <summary>
        /// Transport type
        /// </summary>
        public string MeansOfTransport { get; set; }
        /// <summary>
        /// Geo location X
        /// </summary>
        public double? XGeo { get; set; }
        /// <summary>
        /// Geo location Y
        /// </summary>
        public double? YGeo { get; set; }
        /// <summary>
        /// IFOPT Ident for PT stop (optional)
        /// </summary>
        public string Ifopt { get; set; }
    }
}
