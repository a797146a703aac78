/*
 * Holds a Gattungs product parameter with an id and title and description resource ids.
 * PossibleValues lists other GattungsParameter instances, and Type is always GattungsParameter.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class GattungsParameter : IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.GattungsParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }

        public IEnumerable<GattungsParameter> PossibleValues { get; set; }
    }
}
