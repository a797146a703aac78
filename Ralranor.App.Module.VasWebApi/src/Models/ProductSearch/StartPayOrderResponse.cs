/*
 * Result of starting payment: the Order, plus the PayId, UrlToPsp, PspData and PspOrderId strings
 * returned with it.
 */
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class StartPayOrderResponse
    {
        public Order Order { get; set; }
        public string PayId { get; set; }
        public string UrlToPsp { get; set; }
        public string PspData { get; set; }
        public string PspOrderId { get; set; }
    }
}
