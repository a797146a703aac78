/*
 * A travel relation made of start and end tariff points, a via text and a transaction ident.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public interface ITravelEnquiryRelation
    {
        TravelEnquiryTariffPointResponse From { get; set; }
        TravelEnquiryTariffPointResponse To { get; set; }
        TravelEnquiryViaTextResponse ViaText { get; set; }
        string TxIdent { get; set; }
    }
}
