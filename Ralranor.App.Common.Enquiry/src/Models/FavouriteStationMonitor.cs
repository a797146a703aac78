/*
 * Stores a station monitor as a favourite entry, built on the shared favourite base.
 */
using System;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class FavouriteStationMonitor : BaseFavouriteModel
    {
        public FavouriteStationMonitor() : base()
        {
        }

        /// <summary>
        /// Id is set only after base construction finishes, so the passed Guid is what remains.
        /// </summary>
        public FavouriteStationMonitor(Guid id) : base()
        {
            Id = id;
        }

        public StationMonitorModel StationMonitor { get; set; }
    }
}
