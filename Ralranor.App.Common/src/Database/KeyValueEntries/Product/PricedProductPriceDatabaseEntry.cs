/*
 * Stores one price of a priced product as a key-value entry and restores it. The amount,
 * price-level texts and tax rate are copied directly, and only the currency is translated, through
 * conversion extensions.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class PricedProductPriceDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Public Properties
        
        public decimal? Amount { get; set; }
        public string PriceLevelIdent { get; set; }
        public string PriceLevel { get; set; }
        public string PriceLevelPrint { get; set; }
        public int? SaleTaxRate { get; set; }
        public DatabaseEntryCurrencies Currency { get; set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Always returns a new Price. A null Amount or SaleTaxRate stays null rather than becoming
        /// zero, and the currency goes through the ToCurrencies extension.
        /// </summary>
        public Price ToPrice()
        {
            return new Price
            {
                Amount = Amount,
                Currency = Currency.ToCurrencies(),
                PriceLevel = PriceLevel,
                PriceLevelIdent = PriceLevelIdent,
                PriceLevelPrint = PriceLevelPrint,
                SaleTaxRate = SaleTaxRate
            };
        }

        /// <summary>
        /// A null price yields a null entry, which lets PricedProductDatabaseEntry store a product
        /// with no price or a Prices list holding null items.
        /// </summary>
        public static PricedProductPriceDatabaseEntry FromPrice(Price price)
        {
            if (price == null)
            {
                return null;
            }

            return new PricedProductPriceDatabaseEntry
            {
                Amount = price.Amount,
                Currency = price.Currency.FromCurrencies(),
                PriceLevel = price.PriceLevel,
                PriceLevelIdent = price.PriceLevelIdent,
                PriceLevelPrint = price.PriceLevelPrint,
                SaleTaxRate = price.SaleTaxRate
            };
        }

        #endregion // Public Methods
    }
}
