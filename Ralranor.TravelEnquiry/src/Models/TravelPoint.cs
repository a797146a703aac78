using System;
using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Punkt an dem Start, Ziel oder Übergang einer Reise erfolgt <i>(Halt, Bahnhof, Terminal, Park&amp;Ride-Platz, etc.)</i>
    /// </summary>
    public class TravelPoint : TypedLocation
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="TravelPoint"/> class.
        /// </summary>
        public TravelPoint() : base()
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TravelPoint"/> class.
        /// </summary>
        public TravelPoint(Definitions.TypedLocationTypeEnum type) : base(type)
        {

        }
        /// <summary>
        /// A null argument throws. The type is taken from the source location.
        /// </summary>
        public TravelPoint(TypedLocation typedLocation) : base()
        {
            this.SetTypedLocation(typedLocation, typedLocation.Type);
        }
        /// <summary>
        /// Copies references; Information and Geo are shared with the source. Arrival, Departure
        /// and Services are not touched.
        /// </summary>
        public void SetTypedLocation(TypedLocation typedLocation, Definitions.TypedLocationTypeEnum originalType)
        {
            this.Name = typedLocation.Name;
            this.Type = originalType;
            this.Id = typedLocation.Id;
            this.Information = typedLocation.Information;
            this.Geo = typedLocation.Geo;
            this.Ifopt = typedLocation.Ifopt;
        }

        /// <summary>
        /// Gets or sets the arrival time.
        /// </summary>
        /// <value>
        /// The arrival.
        /// </value>
        public EventTime Arrival { get; set; }
        /// <summary>
        /// Gets or sets the departure time.
        /// </summary>
        /// <value>
        /// The departure.
        /// </value>
        public EventTime Departure { get; set; }
        /// <summary>
        /// Waiting time at this point in minutes, formatted by DwellTimeText.
        /// </summary>
        public int DwellTimeInMinutes { get;set;}
        /// <summary>
        /// Gets the time to wait in connection in minutes as string format (0, 1, 2, ... HH:MM)
        /// </summary>
        /// <value>
        /// The wait time as string.
        /// </value>
        public string DwellTimeText { get
            {
                var rawMins = DwellTimeInMinutes;
                // Integer division. Example: 135 gives "02:15". Hours above 99 widen the text, and
                // negative values give text such as "-01:-05".
                var hours = rawMins / 60;
                var mins = rawMins - (hours * 60);

                return string.Format("{0:D2}:{1:D2}", hours, mins);
            }
        }

        /// <summary>
        /// Gets or sets the services.
        /// </summary>
        /// <value>
        /// The services.
        /// </value>
        public List<Transport> Services { get; set; }

        public override string ToString()
        {
            // Only the Name is shown. A null Name prints as empty.
            return "TravelPoint: " + this.Name + " ";
            
        }
    }
}
