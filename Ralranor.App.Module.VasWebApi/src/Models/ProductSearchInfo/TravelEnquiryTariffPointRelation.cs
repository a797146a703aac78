namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// A tariff point relation""  ( teilweise Strecke ) means that a fare is requested only for a "partial track" railway route.<br/>
    /// <br/>
    /// The information about the relation is formed from three components:<br/>
    ///    - Departure tariff point (ONLY STATIONS)<br/>
    ///    - Arrival tariff point (ONLY STATIONS)<br/>
    ///    - VIA text of the relation<br/>
    /// This VIA text contains 2 tariff points (departure and arrival tariff point) separated by arrows.<br/>
    /// Since usually only practically used tariff points are entered into these VIA texts, this "TravelEnquiryTariffPointRelation"-object can is used
    /// to encode and request fares for relations that have not been entered into the VIA texts as additional information.<br/>
    /// This object is created in the CONNECT service extension.<br/>
    /// （　For the more detailed tariff point (ONLY STATIONS), the TravelEnquiryTariffPointRelation is still incomplete as well!　）<br/>
    /// </summary>
    public class TravelEnquiryTariffPointRelation : ITravelEnquiryRelation
    {
        /// <summary>
        /// Departure tariff point
        /// </summary>
        public TravelEnquiryTariffPointResponse From { get; set; }
        /// <summary>
        /// Arrival tariff point
        /// </summary>
        public TravelEnquiryTariffPointResponse To { get; set; }
        /// <summary>
        /// VIA text of the relation
        /// </summary>
        public TravelEnquiryViaTextResponse ViaText { get; set; }
        /// <summary>
        /// Transaction ID
        /// </summary>
        public string TxIdent { get; set; }
    }
}
