/*
 * Holds a payment-amount product parameter with a nullable amount, a currency, title and
 * description resource ids and PossibleValues of the same class. Its Type is always reported as
 * CashParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class CurrencyForPayParameter : IProductParameter
    {
        public ProductParameterType Type => ProductParameterType.CashParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public decimal? Amount { get; set; }
        public Currencies Currency { get; set; }
        public IEnumerable<CurrencyForPayParameter> PossibleValues { get; set; }
    }
}
