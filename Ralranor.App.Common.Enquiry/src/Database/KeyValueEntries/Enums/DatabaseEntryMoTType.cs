/*
 * Lists the mode-of-transport choices that earlier user input is mapped to, each member pinned to
 * an explicit integer.
 */
namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.MoTTypeEnum"/>
    /// </summary>
    public enum DatabaseEntryMoTType
    {
        /// <summary>
        /// The numbers are fixed and non-contiguous, so a new member needs an unused value, and
        /// renumbering changes what a stored integer means.
        /// </summary>
        UnknownOrAll = 0,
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
        Ropeway = 130,
        Trolleybus = 131,
        RailReplacementService = 132,
    }
}
