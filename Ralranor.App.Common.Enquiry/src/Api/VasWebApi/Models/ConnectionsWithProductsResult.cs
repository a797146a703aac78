/*
 * Pairs a connection with its priced products, as returned in a list by
 * GetConnectionsWithProductsAnonymous.
 */
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    public class ConnectionsWithProductsResult
    {

        public Connection Connection { get; set; }

        public List<PricedProduct> RelationPricedproducts { get; set; }
    }
}
