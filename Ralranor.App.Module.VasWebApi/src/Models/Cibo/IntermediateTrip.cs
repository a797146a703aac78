using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    /// <summary>
    /// IntermediateTrip is a collection of TrackPoints of GPS etc. like raw track data.
    /// </summary>
    public class IntermediateTrip
    {
        public string TripId { get; set; }
        public string TokenId { get; set; }
        public int ProfileReference { get; set; }

        public DateTime CreatedOn { get; set; }

        public DetectionType Detection { get; set; }

        /// <summary>
        /// Raw points in the order sent; TrackPoint.TimeStamp can be used to sort them.
        /// </summary>
        public List<TrackPoint> TrackPoints { get; set; }
    }
}
