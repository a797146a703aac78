namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    /// <summary>
    /// Station is the default.
    /// </summary>
    public enum TariffPointType
    {
        Station = 0,
        Zone = 1,
        Location = 2,
        TariffZone,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Fixed = Station, Variable = Zone, Beeline = 100, Place, Point
    }
}
