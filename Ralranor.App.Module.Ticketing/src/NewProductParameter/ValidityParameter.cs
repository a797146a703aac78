/*
 * Holds a validity product parameter with an id and title and description resource ids.
 * PossibleValues lists other ValidityParameter instances, and Type is always ValidityParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class ValidityParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.ValidityParameter; 
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<ValidityParameter> PossibleValues { get; set; }
    }
}
