/*
 * Holds the input of a connection search: the start and destination points, an array of
 * intermediate Vias, and RParams.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api.Models
{
    public class GetConnectionsRequest
    {
        public TravelPoint Start         { get; set; }
        public TravelPoint Destination   { get; set; }
        public TravelPoint[]  Vias       { get; set; }
        public RequestParams RParams     { get; set; }
    }
}
