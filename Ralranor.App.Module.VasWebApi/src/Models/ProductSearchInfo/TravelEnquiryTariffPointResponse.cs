using System;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// Additional information on a tariff point<br/>
    /// Example: <br/>
    /// "Tariffzone": {<br/>
    ///    "Description": "Hamburg: Innenstadt",<br/>
    ///    "ShortDescription": "HH-Stadt",<br/>
    ///    "Ident": "22000",<br/>
    ///    "MeansOfTransport": null,<br/>
    ///    "XGeo": null,<br/>
    ///    "YGeo": null<br/>
    ///  },<br/>
    ///  "City": {<br/>
    ///    "Description": "Hamburg",<br/>
    ///    "ShortDescription": "Hamburg",<br/>
    ///    "Ident": "1000032",<br/>
    ///    "MeansOfTransport": null,<br/>
    ///    "XGeo": null,<br/>
    ///    "YGeo": null<br/>
    ///  },<br/>
    ///  "Type": "STATION",<br/>
    ///  "IdentificationHash": "A486BAC9C37B46CB07F33A9F557FB7F4",<br/>
    ///  "TariffPointIdent": "5102372"<br/>
    ///}<br/>
    /// </summary>
    public class TravelEnquiryTariffPointResponse
    {
        /// <summary>
        /// Tariffzone of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointIdentification Tariffzone { get; set; }
        /// <summary>
        /// City of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointIdentification City { get; set; }
        /// <summary>
        /// District of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointIdentification District { get; set; }
        /// <summary>
        /// Station of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointIdentification Station { get; set; }
        /// <summary>
        /// Nation of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointIdentification Nation { get; set; }
        /// <summary>
        /// Type of the tariff point
        /// </summary>
        public TravelEnquiryTariffPointTypes? Type { get; set; }
        /// <summary>
        /// identificationHash value based on the identification parameters can be used to check node length "TPO".<br/>
        ///  At least one identification parameter must be entered. Example: IdentsByNamespaces: "{ST:16000}"<br/>
        /// </summary>
        public string IdentificationHash { get; set; }
        /// <summary>
        /// Tariff point number
        /// </summary>
        public string TariffPointIdent { get; set; }
    }
}
