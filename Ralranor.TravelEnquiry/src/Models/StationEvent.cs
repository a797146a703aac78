using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    // **** SERIES <Events> ****

    /// <summary>
    /// An instance of a StationEvent from the travel entry.
    /// </summary>
    public class StationEvent
    {

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public StopEventTypeEnum Type { get; set; }
        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public EventTime Time { get; set; }

        /// <summary>
        /// Overwritten Location Detail from GeoReferenced Location within this context
        /// </summary>
        /// <value>
        /// The event location detail.
        /// </value>
        public EventSpecificLocation EventLocationDetail { get; set; }

        /// <summary>
        /// Gets or sets the informations.
        /// </summary>
        /// <value>
        /// The informations.
        /// </value>
        public List<TravelInformation> Informations { get; set; }

        /// <summary>
        /// Gets or sets the means of transport.
        /// </summary>
        /// <value>
        /// The means of transport.
        /// </value>
        public Transport MeansOfTransport { get; set; }
        
    }
}
