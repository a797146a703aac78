/*
 * Tariff point kinds; 0 to 4 match TariffPointTypes, and All and SearchStations are added.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public enum TravelEnquiryTariffPointTypes
    {
        Unknown = 0,
        Places = 1,
        Districts = 2,
        Stations = 3,
        TariffZones = 4,
        All = 5,
        SearchStations = 6
    }
}
