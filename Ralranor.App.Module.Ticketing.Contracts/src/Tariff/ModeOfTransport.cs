using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    /// <summary>
    /// Each mode is a single bit, so modes combine with bitwise or, for example Bus with Tram is 3.
    /// </summary>
    [Flags]
    public enum ModeOfTransport
    {
        Unknown = 0,
        Bus = 1,
        Tram = 2,
        Metro = 4,
        CityTrain = 8,
        RegionalTrain = 16,
        RegionalExpress = 32,
        InterRegional = 64,
        Ice = 128,
        Ferry = 256,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        UBahn = Metro, SBahn = CityTrain, UrbanRailway = CityTrain, RB = RegionalTrain, RegionalTransport = RegionalTrain, RE = RegionalExpress, IntercityTrain = InterRegional, Train = InterRegional, Train_Long_Distance = Ice, LongDistanceTraffic = Ice, TimeScale = 512, GroupOneLongDistance = 1024, GroupTwoLongDistance = 2048,
        // Names the station list (007 StationModel) uses.
        InterRegio = InterRegional, LongDistance = Ice, Regio = RegionalTrain, SuburbanTrain = CityTrain
    }
}
