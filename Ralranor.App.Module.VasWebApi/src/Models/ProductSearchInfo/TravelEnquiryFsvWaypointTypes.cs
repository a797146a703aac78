/*
 * Waypoint kinds; 0 is Undefined, the value of an unset field.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public enum TravelEnquiryFsvWaypointTypes
    {
        Undefined = 0,
        TariffZone = 1,
        Station = 2,
        GeoCoordinate = 3
    }
}
