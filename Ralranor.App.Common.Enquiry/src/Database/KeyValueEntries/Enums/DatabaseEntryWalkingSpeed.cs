namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.WalkingSpeed"/>
    /// </summary>
    public enum DatabaseEntryWalkingSpeed
    {
        /// <summary>
        /// Value used when the user chose "normal" walking speed
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Value used when the user chose "very slow" walking speed
        /// </summary>
        VerySlow = 1,
        /// <summary>
        /// Value used when the user chose "slow" walking speed
        /// </summary>
        Slow = 2,
        /// <summary>
        /// Value used when the user chose "fast" walking speed
        /// </summary>
        Fast = 3
    }
}
