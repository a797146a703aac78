/*
 * Pairs a connection with the request models for its relational products, as posted back by the
 * ConnectionsWithProductRequests routes.
 */
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    public class ConnectionsWithProductRequestsResult
    {
        public Connection Connection { get; set; }

        public GetRelationalProductsRequestModel GetRelationProductsRequest { get; set; }

        public List<GetRelationalProductsRequestModel> ProductRequests { get; set; }
    }
}
