using StopEventType = Ralranor.TravelEnquiry.Definitions.StopEventTypeEnum;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.StopEventType"/>
    /// </summary>
    public enum DatabaseEntryStopEventType
    {
        /// <summary>
        /// Value used when the user chose to show all events
        /// </summary>
        All = 0,
        /// <summary>
        /// Value used when the user chose to show arrivals
        /// </summary>
        Arrival = 1,
        /// <summary>
        /// Value used when the user chose to show departures
        /// </summary>
        Departure = 2,
        /// <summary>
        /// Value used when the user chose to show arrivals and departures (All)
        /// </summary>
        Both = 3,
        /// <summary>
        /// Value used when the user chose to show disruptions
        /// </summary>
        Disruption = 4,
        /// <summary>
        /// Value used when the user chose to show information
        /// </summary>
        Info = 8,
    }
}
