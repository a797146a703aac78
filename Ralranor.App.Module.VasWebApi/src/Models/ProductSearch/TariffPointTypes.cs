namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Same numbers as TravelEnquiryTariffPointTypes up to 4, which adds All and SearchStations.
    /// </summary>
    public enum TariffPointTypes
    {
        Unknown = 0,
        Places = 1,
        Districts = 2,
        Stations = 3,
        TariffZones = 4,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        UNKNOWN = Unknown, Station = Stations, STATION = Stations, Tariffzone = TariffZones, TARIFFZONE = TariffZones, POINT = 100, Polygon, Beeline
    }
}
