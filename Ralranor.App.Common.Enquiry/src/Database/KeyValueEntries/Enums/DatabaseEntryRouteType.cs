namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.RouteType"/>
    /// </summary>
    public enum DatabaseEntryRouteType
    {
        /// <summary>
        /// Value used if the user chose to enable all algorithms
        /// </summary>
        ApplyNoAlgorithm = 0,
        /// <summary>
        /// Value used if the user chose to enable fastest algorithm
        /// </summary>
        Fastest = 1,
        /// <summary>
        /// Value used if the user chose to enable shortest algorithm
        /// </summary>
        Shortest = 2,
        /// <summary>
        /// Value used if the user chose to enable least costs algorithm
        /// </summary>
        LeastCosts = 3,
        /// <summary>
        /// Value used if the user chose to enable min changes algorithm
        /// </summary>
        MinChanges = 4
    }
}
