using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    /// <summary>
    /// A product request for one customer group (Telegramm SST1)
    /// </summary>
    /// <example>
    /// {
    ///    "TripDate": [day of the trip],
    ///    "Waypoints" : [
    ///        { destination and starting point } ],  // In the initial version: one start and one destination AT098
    ///    "WaypointType" : "POINTTOPOINT",        // one start and one destination AT098
    ///    "PriceLevelIdentExternal" : "ERWACHSENER",  // customer group;  
    ///    "ProductIdentsExternal": null,            // products identification;
    ///    "DeviceClass": "TVM", // default
    ///    "Relation": null,   // not specified
    ///    "MatchResultFilters": null,  // additional service offers are not taken into account
    ///    "ProductRequestId": "VWANT"
    /// }
    /// </example>
    public class ProductRequest
    {
        /// <summary>
        /// Traveldate
        /// </summary>
        public DateTime TripDate { get; set; }
        /// <summary>
        /// Start and destination
        /// </summary>
        public IEnumerable<TravelEnquiryWaypoint> Waypoints { get; set; }
        /// <summary>
        /// Description of start and destination (waypoint)
        /// </summary>
        public TravelEnquiryFsvWaypointTypes WaypointType { get; set; }
        /// <summary>
        /// Customer groups
        /// </summary>
        public IEnumerable<string> PriceLevelIdentsExternal { get; set; }
        /// <summary>
        /// List of requested products
        /// </summary>
        public IEnumerable<string> ProductIdentsExternal { get; set; }
        /// <summary>
        /// Information on how the inquiry is triggered
        /// </summary>
        public TravelEnquiryFsvDeviceClasses DeviceClass { get; set; }
        /// <summary>
        /// Additional info on start and destination
        /// </summary>
        public TravelEnquiryTariffPointRelation Relation { get; set; }

        /// <summary>
        /// Additional criteria on which products should be limited (example: "p1": "v1", "p2":["v2a"," v2b"]) 
        /// </summary>
        public IEnumerable<IDictionary<string, string>> MatchResultFilters { get; set; }
        /// <summary>
        /// Some ID that we can use to get the product requests again later.
        /// </summary>
        public string ProductRequestId { get; set; }
        /// <summary>
        /// Tariff service extension DLL path names
        /// </summary>
        public IEnumerable<string> MatchResultFilterRules { get; set; }
    }
}
