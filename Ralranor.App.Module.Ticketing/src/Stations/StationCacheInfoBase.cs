namespace Ralranor.App.Module.Ticketing.Stations
{
    using System;
    using System.Collections.Generic;

    using Contracts.Status;

    using Ralranor.Api.Core.Contracts;

    /// <summary>
    ///     Base class for database table.
    /// </summary>
    public class StationCacheInfoBase : IStationCacheInfo, IKeyValueDatabaseEntry
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public StationCacheInfoBase()
        {
            // Starts as an empty list, so ListStations is never null right after construction.
            // Stations, the serialized form, stays null until it is set.
            this.ListStations = new List<string>();
        }

        /// <summary>
        ///     Deserialized stations.
        /// </summary>
        public List<string> ListStations { get; set; }

        /// <summary>
        ///     Serialized stations.
        /// </summary>
        public string Stations { get; set; }

        /// <summary>
        ///     Update time.
        /// </summary>
        public DateTime UpdateDate { get; set; }

        /// <summary>
        ///     Background system type.
        /// </summary>
        public BackgroundSystemType? BackgroundSystem { get; set; }

        /// <summary>
        ///     Station count.
        /// </summary>
        public long StationCount { get; set; }
    }
}
