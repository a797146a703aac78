/*
 * Holds a reduction product parameter with an id and title and description resource ids.
 * PossibleValues lists other ReductionParameter instances, and Type is always ReductionParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class ReductionParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.ReductionParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<ReductionParameter> PossibleValues { get; set; }
    }
}
