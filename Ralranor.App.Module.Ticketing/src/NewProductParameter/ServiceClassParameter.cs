/*
 * Holds a service-class product parameter with an id and title and description resource ids.
 * PossibleValues lists other ServiceClassParameter instances, and Type is always
 * ServiceClassParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class ServiceClassParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.ServiceClassParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<ServiceClassParameter> PossibleValues { get; set; }
    }
}
