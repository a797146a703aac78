/*
 * Holds priced products grouped by string key, each key mapping to its list of products.
 */
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    public class MappedProductsFromConnections
    {
        public Dictionary<string, List<PricedProduct>> MappedProducts { get; set; } 
    }
}
