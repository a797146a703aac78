using System;

namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    /// <summary>
    /// TrackPoint represents a raw point of the track - via direct tracking.
    /// </summary>
    public class TrackPoint
    {
        /// <summary>
        /// Null when the sender omits it; no trip is assigned until a value is set.
        /// </summary>
        public string TripId { get; set; } // tolerant default null
        public string PositionAddress { get; set; } // tolerant default null

        /// <summary>
        /// An identifier that can be used to sort location data in the order 
        /// in which it was observed being series of sub-millisecond events in the same millisecond.
        /// This is only guaranteed to be unique higher order milliseconds (that is in the form of microseconds).
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Latitude: degrees, which must be between -90 and 90 (inclusive).
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude: degrees, which must be in the range (-180, 180]
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Current motion state is STILL like not moving - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int Still { get; set; }

        /// <summary>
        /// Current motion state is WALKING or RUNNING - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int OnFoot { get; set; }

        /// <summary>
        /// Current motion state is WALKING - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int Walking { get; set; }

        /// <summary>
        /// Current motion state is RUNNING - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int Running { get; set; }

        /// <summary>
        /// Current motion state is ON_BICYCLE - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int OnBicycle { get; set; }

        /// <summary>
        /// Timeout due to bad values
        /// </summary>
        public int Tilting { get; set; }

        /// <summary>
        /// Current motion state is IN_VEHICLE - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int InVehicle { get; set; }

        /// <summary>
        /// Current motion state is UNKNOWN - short - with these surrounding probabilities (Probabilities over a total of 100).
        /// </summary>
        public int Unknown { get; set; }

        /// <summary>
        /// Prediction how wide around the given location the device can be reached.
        /// Does NOT indicate an accuracy level of the reading as we can't tell if a direction cannot be reached for example
        /// due to an obstacle, but will provide a better than the stored reading in certain circumstances.
        /// </summary>
        public double Accuracy { get; set; }

        /// <summary>
        /// The speed in meters/second over ground as measured by Location Manager.
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// For debugging purpose only
        /// </summary>
        public string Summary { get { return $"T:{TimeStamp:MM-dd hh:mm:ss} La:{Latitude:##.00} Lo:{Longitude:##.00} " + $"Ac:{Accuracy:##.0} V:{Speed:##.0} St{Still}Fo{OnFoot}W{Walking}R{Running}B{OnBicycle}T{Tilting}Ve{InVehicle}Un{Unknown}"; } }
    }
}
