/*
 * Holds the values needed to present a credit stock purchase, and reports through Validate whether
 * every one of them has been filled in.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class CreditStockValue
    {
        public string Currency { get; set; }
        public PricedProduct ChargingProduct { get; set; }
        public decimal? PriceChargeProduct { get; set; }
        public decimal? AmountOfStripesEarnedWithPurchase { get; set; }
        public int? AmountCreditStock { get; set; }

        /// <summary>
        /// Returns false as soon as any value is null or the currency is empty or whitespace. Zero
        /// prices or amounts still count as valid.
        /// </summary>
        public bool Validate()
        {
            if (string.IsNullOrWhiteSpace(Currency) || ChargingProduct == null || PriceChargeProduct == null ||
                AmountOfStripesEarnedWithPurchase == null || AmountCreditStock == null)
            {
                return false;
            }

            return true;
        }
    }
}
