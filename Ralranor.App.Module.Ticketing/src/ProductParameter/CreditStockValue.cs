using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Stored credit details for a charge purchase (stripes tickets).
    /// </summary>
    public class CreditStockValue
    {
        public string Currency { get; set; }
        public PricedProduct ChargingProduct { get; set; }
        public decimal? PriceChargeProduct { get; set; }
        public decimal? AmountOfStripesEarnedWithPurchase { get; set; }
        public int? AmountCreditStock { get; set; }
    }
}
