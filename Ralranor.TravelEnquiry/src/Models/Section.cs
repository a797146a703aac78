using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Abschnitt einer Reiseverbindung (i.d.R. Fahrstrecke)
    /// </summary>
    public class Section
    {
        /// <summary>
        /// Gets or sets the start.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        public TravelPoint Start { get; set; }
        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public TravelPoint Destination { get; set; }
        /// <summary>
        /// Gets or sets the course of the sections. Often a bus or train.
        /// </summary>
        /// <value>
        /// The course.
        /// </value>
        public Transport Course { get; set; }
        /// <summary>
        /// Gets or sets the stations.
        /// </summary>
        /// <value>
        /// The stations.
        /// </value>
        public List<TravelPoint> Stations { get; set; }
        /// <summary>
        /// Gets or sets the way.
        /// </summary>
        /// <value>
        /// The way.
        /// </value>
        public List<Coordinate> Way { get; set; }
        /// <summary>
        /// Gets or sets the information.
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        public List<TravelInformation> Information {get;set;}
        /// <summary>
        /// Gets or sets the prognosis.
        /// </summary>
        /// <value>
        /// The prognosis.
        /// </value>
        public Definitions.ProbabilityEnum Prognosis {get;set; }
    }
}
