using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Needed information for a search
    /// </summary>
    public class EnquiryContext
    { 

        /// <summary>
        /// Copies the references as given; null arguments are kept, so Start, Destination, Via and
        /// Parameters may be null afterwards.
        /// </summary>
        public EnquiryContext(TravelPoint start, TravelPoint dest, TravelPoint[] vias, RequestParams parameters)
        {
            Start = start;
            Destination = dest;
            Via = vias;
            Parameters = parameters;
            // Local clock time, not UTC; any age check against CreateTime must also use
            // DateTime.Now.
            CreateTime = DateTime.Now;
        }
        public EnquiryContext()
        {
            // The parameterless form leaves every reference property null; only CreateTime is set.
            CreateTime = DateTime.Now;
        }
        /// <summary>
        /// Reference to call for more alternatives
        /// </summary>
        public string Reference { get; set; }
        /// <summary>
        /// Reference to the next alternative
        /// (getting later connections)
        /// </summary>
        public string ReferenceNext { get; set; }
        /// <summary>
        /// Reference to the previous alternative
        /// (getting earlier connections)
        /// </summary>
        public string ReferencePrevious { get; set; }
        /// <summary>
        /// Starting Point
        /// (Stop or Address)
        /// </summary>
        public TravelPoint Start { get; set; }
        /// <summary>
        /// Last Station or Address of the connection
        /// </summary>
        public TravelPoint Destination { get; set; }
        /// <summary>
        /// Via Points (Stop or Address)
        /// For routes that must lead through given points
        /// </summary>
        public TravelPoint[] Via { get; set; }
        /// <summary>
        /// Request Parameters
        /// </summary>
        public RequestParams Parameters { get; set; }
        /// <summary>
        /// Creation Time for cleanup
        /// </summary>
        public DateTime CreateTime { get; set; } 
        
    }
}
