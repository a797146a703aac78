using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TypedLocation"/>
    /// </summary>
    public enum DatabaseEntryLocationAddInfoType
    {
        /// <summary>
        /// Value used when a <see cref="KeyValueEntry"/> has nothing to store
        /// </summary>
        None = 0,

        /// <summary>
        /// Value used if the user chose to use his current position
        /// </summary>
        CurrentPosition = 1,

        /// <summary>
        /// Value used if the user chose a location from the <see cref="Ralranor.App.Common.SearchMap.ViewModels.SearchMapViewModel"/>
        /// </summary>
        FromMap = 2
    }
}
