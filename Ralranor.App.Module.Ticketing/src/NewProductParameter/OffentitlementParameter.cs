/*
 * Holds an Offentitlement product parameter with an id, an identification number and title and
 * description resource ids. Type is always OffentitlementParameter.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class OffentitlementParameter :  IProductParameter
    {
        public string Id { get; set; }
        public ProductParameterType Type => ProductParameterType.OffentitlementParameter; 
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
        public string IdentificationNumber { get; set; }
    }
}
