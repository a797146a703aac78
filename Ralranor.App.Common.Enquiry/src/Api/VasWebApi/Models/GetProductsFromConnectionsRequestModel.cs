/*
 * Request body posted to GetProductsFromConnectionsAnonymous: the connections to find products
 * for.
 */
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    public class GetProductsFromConnectionsRequestModel
    {
        public List<Connection> Connection { get; set; }
    }
}
