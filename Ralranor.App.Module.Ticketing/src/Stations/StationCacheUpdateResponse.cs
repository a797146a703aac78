namespace Ralranor.App.Module.Ticketing.Stations
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///     Station cache update response.
    /// </summary>
    public class StationCacheUpdateResponse
    {
        /// <summary>
        ///     Old station cache list before update.
        /// </summary>
        public List<Station> OldStationCache { get; set; }

        /// <summary>
        ///     Old station cache list count.
        /// </summary>
        public int OldStationCacheCount
        {
            get
            {
                // Returns 0 both when no list was set and when the list is empty, so a count of 0
                // cannot tell these two cases apart.
                return OldStationCache?.Count ?? 0;
            }
        }

        /// <summary>
        ///     New station cache list after update.
        /// </summary>
        public List<Station> NewStationCache { get; set; }

        /// <summary>
        ///     New station cache list count.
        /// </summary>
        public int NewStationCacheCount
        {
            get
            {
                // Has the same null handling as OldStationCacheCount: a missing list counts as 0.
                return NewStationCache?.Count ?? 0;
            }
        }

        /// <summary>
        ///     Update time that was found in webApi station cache.
        /// </summary>
        public DateTime WebApiUpdateTime { get; set; }

        /// <summary>
        ///     Update time that was found in local station cache before update.
        /// </summary>
        public DateTime StationCacheLastUpdateDateBeforeUpdate { get; set; }

        /// <summary>
        ///     Update time that is in local station cache after update.
        /// </summary>
        public DateTime StationCacheNewUpdateTime { get; set; }

        /// <summary>
        ///     Additional text info.
        /// </summary>
        public string AdditionalInfo { get; set; }

        /// <summary>
        ///     Calculated station cache update error.
        /// </summary>
        public StationCacheUpdateError Error { get; set; }

        /// <summary>
        ///     Convert data of this class to text.
        /// </summary>
        /// <returns>All data as text.</returns>
        public override string ToString()
        {
            // Builds a log text with one line per member, each ending in "\n". The labels are
            // partly German ("Anzahl" means count).
            string result = $"OldStationCache Anzahl: {OldStationCacheCount}\n";
            result += $"NewStationCache Anzahl: {NewStationCacheCount}\n";
            // ToLongDateString and ToLongTimeString format with the current culture, so this text
            // differs between device locales and is not meant to be parsed.
            result += "WebApiUpdateTime " + WebApiUpdateTime.ToLongDateString() + " " + WebApiUpdateTime.ToLongTimeString() + "\n";
            result += "StationCacheLastUpdateDateBeforeUpdate " + StationCacheLastUpdateDateBeforeUpdate.ToLongDateString() + " " + StationCacheLastUpdateDateBeforeUpdate.ToLongTimeString() + "\n";
            result += "StationCacheNewUpdateTime " + StationCacheNewUpdateTime.ToLongDateString() + " " + StationCacheNewUpdateTime.ToLongTimeString() + "\n";
            // A null AdditionalInfo gives an empty value after the label, not an exception.
            result += "AdditionalInfo " + AdditionalInfo + "\n";
            result += $"Error: {Error}\n";

            return result;
        }
    }
}
