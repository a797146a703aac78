/*
 * Transport modes as bit flags; each member is a distinct power of two, so several modes combine
 * into one value.
 */
using System;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    [Flags]
    public enum DatabaseEntryModeOfTransport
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
        Ferry = 256
    }
}
