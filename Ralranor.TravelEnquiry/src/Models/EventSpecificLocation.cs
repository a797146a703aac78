using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Berschreibt eine Location im Kontext einer Fahrinformation
    /// </summary>
    public class EventSpecificLocation
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// The track or location type for this event, using the same enum as EventTime.TrackType.
        /// </summary>
        public Definitions.SpecificLocationTypeEnum Type { get; set; }
    }
}
