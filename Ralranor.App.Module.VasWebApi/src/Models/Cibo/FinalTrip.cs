/*
 * Data shapes for a finished trip: identifiers and times, detection type, vehicle, stops with
 * their locations, a timestamped map path, product and tariff class names, and a price or error
 * text. GeoLocationWithTime extends GeoLocation with a timestamp, so map points and stop locations
 * share the latitude, longitude and address fields.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    public class FinalTrip
    {
        public FinalTrip() { }

        public string TripId { get; set; }
        public string TokenId { get; set; }
        public int ProfileReference { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime FinishedOn { get; set; }
        public DetectionType Detection { get; set; }
        public List<TransportStop> Stops { get; set; }
        public Vehicle Vehicle { get; set; }
        public List<GeoLocationWithTime> TripOnMap { get; set; }

        public string ProductName { get; set; }
        public string TariffClassName { get; set; }

        public string Error { get; set; }
        public double Price { get; set; }
    }

    public class Vehicle
    {
        public string VehicleId { get; set; }
        public string Namespace { get; set; }
    }

    public class TransportStop
    {
        // obtained from mobile / NearbyStation
        public string StopId { get; set; }
        public string Namespace { get; set; }
        /// <summary>
        /// Kept as a string, unlike the DateTime on map points, so its format is whatever the
        /// sender supplies.
        /// </summary>
        public string Timestamp { get; set; }
        public string RouteId { get; set; }
        public string RunId { get; set; }
        public string RouteNamespace { get; set; }

        public GeoLocation Location { get; set; }
    }

    public class GeoLocationWithTime : GeoLocation
    {
        public DateTime Timestamp { get; set; }
    }

    public class GeoLocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Address { get; set; }
    }
}
