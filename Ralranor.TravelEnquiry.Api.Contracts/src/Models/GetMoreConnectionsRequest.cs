/*
 * Input for GetPreviousConnections and GetNextConnections, holding only a ConnectionRef.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api.Models
{
    public class GetMoreConnectionsRequest
    {
        public ConnectionRef Reference { get; set; }
    }
}
