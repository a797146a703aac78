/*
 * Holds a personalization product parameter that carries an IEntitlementReference plus title and
 * description resource ids. Type is always PersonalizationDataParameter.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class PersonalizationDataParameter : IProductParameter
    {

        public ProductParameterType Type => ProductParameterType.PersonalizationDataParameter;
        public IEntitlementReference EntitlementReferenceData { get; set; }
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
