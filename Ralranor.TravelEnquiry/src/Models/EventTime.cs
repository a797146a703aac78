using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Zeitangaben mit voraussichtlicher und planmäßiger Zeit sowie Gleisinformation
    /// </summary>
    public class EventTime
    {
        /// <summary>
        /// Gets or sets the estimated.
        /// </summary>
        /// <value>
        /// The estimated.
        /// </value>
        public DateTime? Estimated {get;set;}

        /// <summary>
        /// Gets or sets the scheduled.
        /// </summary>
        /// <value>
        /// The scheduled.
        /// </value>
        public DateTime? Scheduled {get;set;}

        /// <summary>
        /// Gets or sets the track.
        /// </summary>
        /// <value>
        /// The track.
        /// </value>
        public string Track { get; set; }
        /// <summary>
        /// Planned Track
        /// </summary>
        public string TrackPlanned { get; set; }
        /// <summary>
        /// Track type
        /// </summary>
        public Definitions.SpecificLocationTypeEnum TrackType { get; set; }
    }
}
