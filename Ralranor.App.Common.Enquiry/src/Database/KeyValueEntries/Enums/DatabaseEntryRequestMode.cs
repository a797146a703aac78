namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.RequestMode"/>
    /// </summary>
    public enum DatabaseEntryRequestMode
    {
        /// <summary>
        /// Value used when the user chose strict trip mode
        /// </summary>
        Strict = 0,
        /// <summary>
        /// Value used when the user chose flexible trip mode
        /// </summary>
        Flexible = 1
    }
}
