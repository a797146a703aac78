using Ralranor.TravelEnquiry.Definitions;
using System;
using System.Linq;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// A HAFAS Message (such as STATION_ALERT)
    /// </summary>
    public class TravelInformation
    {

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public InformationType Type { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public string Content {get;set;}
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the applies from.
        /// </summary>
        /// <value>
        /// The applies from.
        /// </value>
        public DateTime? AppliesFrom { get; set; }
        /// <summary>
        /// Gets or sets the applies until.
        /// </summary>
        /// <value>
        /// The applies until.
        /// </value>
        public DateTime? AppliesUntil { get; set; }
    }
}
