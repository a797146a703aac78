// ReSharper disable InconsistentNaming

namespace Ralranor.TravelEnquiry.Definitions
{

    /// <summary>
    /// Internal mode-of-transport codes. TravelEnquiryClientSettings maps them to and from backend
    /// ids and names, and a lookup by an unmapped external value returns UnknownOrAll.
    /// </summary>
    public enum MoTTypeEnum
    {
        // Should be all MoTs, if not specified by request
        UnknownOrAll = 0,
        /// <summary>
        /// Values are explicit and not contiguous, so they act as stable codes rather than indexes.
        /// </summary>
        CityBus = 1,
        Underground = 2,
        SuburbanTrain = 3,
        Tram = 4,

        HighSpeedTrain = 10,

        RegionalBus = 11,

        RegionalTrain = 19,

        RegionalExpress = 29,

        ExpressBus = 30,

        AirportShuttle = 31,

        Ferry = 32,

        OnDemandTraffic = 33,

        Walk = 34,

        FunicularService = 129,

        Ropeway = 130,  // Seilbahn/Standseilbahn

        Trolleybus = 131,

        RailReplacementService = 132,

        CustomBus = 133,

        InterregionalBus = 134
    }
}
