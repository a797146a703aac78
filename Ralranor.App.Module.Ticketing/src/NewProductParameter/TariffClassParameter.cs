/*
 * Holds a tariff-class product parameter with an id and title and description resource ids.
 * PossibleValues lists other TariffClassParameter instances, and Type is always
 * TariffClassParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class TariffClassParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.TariffClassParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<TariffClassParameter> PossibleValues { get; set; }
    }
}
