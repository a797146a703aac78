using System;
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    // **** SERIES <Means Of Transport> ****
    /// <summary>
    /// Information about used Means of Transport (train, plane, bike etc.)
    /// </summary>
    public class Transport
    {
        /// <summary>
        /// An optional information of a geo localized origin or start point of the transport usage
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public TypedLocation Origin { get; set; }
        /// <summary>
        /// An optional information of a geo localized destination or end point of the transport usage
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public TypedLocation Destination { get; set; }

        /// <summary>
        /// The distance of a transport section
        /// </summary>
        /// <value>
        /// The distance.
        /// </value>
        public int Distance { get; set; }

        /// <summary>
        /// Ge the duraiton of the section
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// The combined information about the means of transport.
        /// (e.g. "IC 123 - Intercity")
        /// </summary>
        /// <value>
        /// The fullname.
        /// </value>
        public string Fullname { get; set; }

        /// <summary>
        /// The Information for this values
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        public List<TravelInformation> Information { get; set; }
        /// <summary>
        /// Publisher-own comnination of letters and/or numbers to to identify a route or route course
        /// </summary>
        /// <value>
        /// The line.
        /// </value>
        public string Line { get; set; }
        /// <summary>
        /// Means of transport (e.g. IC, EC, ICE, Class of bus ('E', 'RB' etc.)), Metro, Class of tram, S-Tram etc.)
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the service operator.
        /// </summary>
        /// <value>
        /// The service operator.
        /// </value>
        public Operator ServiceOperator { get; set; }

        /// <summary>
        /// Type of using transport
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public MoTTypeEnum Type { get; set; }

        /// <summary>
        /// Extra course details; their content is defined elsewhere.
        /// </summary>
        public CourseDetails Course { get; set; }
    }
}
