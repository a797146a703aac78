/*
 * Stores a credit stock value as a key-value database record and restores it. The charging product
 * is nested as a PricedProductDatabaseEntry and is converted through that type in each direction.
 * Currency, the price, the stripe count and the credit amount are copied as they are, and nulls
 * are kept.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class CreditStockValueDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string Currency { get; set; }

        public PricedProductDatabaseEntry ChargingProduct { get; set; }

        public decimal? PriceChargeProduct { get; set; }

        public decimal? AmountOfStripesEarnedWithPurchase { get; set; }

        public int? AmountCreditStock { get; set; }

        public CreditStockValue ToCreditStockValue()
        {
            return new CreditStockValue
            {
                AmountCreditStock = AmountCreditStock,
                AmountOfStripesEarnedWithPurchase = AmountOfStripesEarnedWithPurchase,
                ChargingProduct = ChargingProduct?.ToPricedProduct(),
                Currency = Currency,
                PriceChargeProduct = PriceChargeProduct,
            };
        }

        public static CreditStockValueDatabaseEntry FromCreditStockValue(CreditStockValue creditStockValue)
        {
            // A null value maps to a null entry. The nested FromPricedProduct call receives the
            // value's own ChargingProduct, which may itself be null.
            if (creditStockValue == null)
            {
                return null;
            }

            return new CreditStockValueDatabaseEntry
            {               
                AmountCreditStock = creditStockValue.AmountCreditStock,
                AmountOfStripesEarnedWithPurchase = creditStockValue.AmountOfStripesEarnedWithPurchase,
                ChargingProduct = PricedProductDatabaseEntry.FromPricedProduct(creditStockValue.ChargingProduct),
                Currency = creditStockValue.Currency,
                PriceChargeProduct = creditStockValue.PriceChargeProduct,
            };
        }
    }
}
