/*
 * Holds a price-level product parameter with an id and title and description resource ids.
 * PossibleValues lists other PriceLevelParameter instances, and Type is always
 * PriceLevelParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class PriceLevelParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.PriceLevelParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<PriceLevelParameter> PossibleValues { get; set; }
    }
}
