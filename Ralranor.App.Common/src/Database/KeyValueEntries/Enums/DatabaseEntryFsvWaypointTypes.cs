/*
 * Waypoint kinds for key-value database entries; Undefined is the default zero.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    public enum DatabaseEntryFsvWaypointTypes
    {
        Undefined,
        TariffZone,
        Station,
        GeoCoordinate
    }
}
