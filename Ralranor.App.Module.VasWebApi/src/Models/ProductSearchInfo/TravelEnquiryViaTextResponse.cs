namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// An object of type "TravelEnquiryViaTextResponse" contains information only if it is included in the response.<br/>
    /// Example: <br/>
    /// "ViaText": {<br/>
    ///    "Ident": "5303",<br/>
    ///    "ViaText": null,<br/>
    ///    "DisplayText": ":-)",<br/>
    ///    "SpnvText": null<br/>
    ///  }  <br/>
    /// </summary>
    public class TravelEnquiryViaTextResponse
    {
        /// <summary>
        /// ID of the relation
        /// </summary>
        public string Ident { get; set; }
        /// <summary>
        /// Via text
        /// </summary>
        public string ViaText { get; set; }
        /// <summary>
        /// Display text
        /// </summary>
        public string DisplayText { get; set; }
        /// <summary>
        /// SPNV text
        /// </summary>
        public string SpnvText { get; set; }
    }
}
