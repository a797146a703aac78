/*
 * A flat set of nullable strings describing the calling client: frontend, browser and operating
 * system, each with a version, plus device name and manufacturer. None of them is validated.
 */
namespace Ralranor.App.Module.Ticketing.Contracts
{
    public class EndpointStatistics
    {
        public string Frontend { get; set; }
        public string FrontendVersion { get; set; }
        public string Browser { get; set; }
        public string Browserversion { get; set; }
        public string FrontendOs { get; set; }
        public string FrontendOsVersion { get; set; }
        public string DeviceName { get; set; }
        public string DeviceManufacturer { get; set; }
    }
}
