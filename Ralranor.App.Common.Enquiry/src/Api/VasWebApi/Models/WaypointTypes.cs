using System.ComponentModel;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    /// <summary>
    /// Types of optional given waypoints. This is as well used when requesting travel points with the
    /// location requester to retrieve the correct <see cref="Ralranor.TravelEnquiry.Models.TypedLocation"/>
    /// </summary>
    public enum WaypointTypes
    {
        /// <summary>
        /// Waypoint has undefined type
        /// </summary>
        [Description("Undefiniert")]
        Undefined = 0,

        /// <summary>
        /// Waypoint is a tariff zone
        /// </summary>
        [Description("Tarifzone")]
        TariffZone,

        /// <summary>
        /// Waypoint is a public station
        /// </summary>
        [Description("Haltestelle")]
        Station,

        /// <summary>
        /// Waypoint is no official station point on the planet, just a geocoordinate
        /// </summary>
        [Description("Geokoordinate")]
        GeoCoordinate
    }
}
