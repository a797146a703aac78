using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Stop within a tariff area
    /// </summary>
    public class TariffStop
    {
        /// <summary>
        /// Gets or sets the stop.
        /// </summary>
        /// <value>
        /// The stop.
        /// </value>
        public TypedLocation Stop { get; set; }
        /// <summary>
        /// Gets or sets the assigned zones.
        /// </summary>
        /// <value>
        /// The assigned zones.
        /// </value>
        public List<TypedLocation> AssignedZones { get; set; }
    }
}
