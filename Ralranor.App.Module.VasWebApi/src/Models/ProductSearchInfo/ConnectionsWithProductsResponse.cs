/*
 * Groups one connection with a set of product requests and a set of priced products for the
 * relation.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public class ConnectionsWithProductsResponse
    {
        public Connection Connection { get; set; }
        public IEnumerable<ProductRequest> ProductRequests { get; set; }
        
        public IEnumerable<PricedProduct> RelationPricedProducts { get; set; }
    }
}
