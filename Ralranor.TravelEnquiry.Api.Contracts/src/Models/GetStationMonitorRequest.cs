/*
 * Input for GetStationMonitor: the TypedLocation station to monitor plus RParams.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api.Models
{
    public class GetStationMonitorRequest
    {
        public TypedLocation Station { get; set; }
        public RequestParams RParams { get; set; }
    }
}
