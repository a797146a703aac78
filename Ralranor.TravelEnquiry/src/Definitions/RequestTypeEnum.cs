/*
 * Kinds of request, matching the location, station monitor and connection calls.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum RequestTypeEnum
    {
        LocationRequest,
        StationMonitorRequest,
        ConnectionRequest
    }
}
