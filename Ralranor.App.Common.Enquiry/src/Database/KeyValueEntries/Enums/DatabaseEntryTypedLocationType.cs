using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TypedLocation"/>
    /// </summary>
    public enum DatabaseEntryTypedLocationType
    {
        /// <summary>
        /// Stored values, so existing numbers must stay fixed. The gap before StopPlace has to be
        /// kept, and new types must use numbers not yet taken.
        /// </summary>
        UnknownOrAll = 0,
        Stop = 1,
        Address = 2,
        POI = 3,
        City = 4,
        Coordinate = 5,
        TariffContext = 6,
        District = 7,
        StopPlace = 10
    }
}
