/*
 * Carries the inputs for a relational product search: trip date, waypoints and their type,
 * external price-level and product identifiers, device class, relation, match-result filters with
 * their rules, and further string fields.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi.Models
{
    public class GetRelationalProductsRequestModel
    {
        public DateTime TripDate { get; set; }
        public List<Waypoint> Waypoints { get; set; } 
        public WaypointTypes WaypointType { get; set; }
        public List<string> PriceLevelIdentsExternal { get; set; } 
        public List<string> ProductIdentsExternal { get; set; } 
        public string DeviceClass { get; set; }
        public Relation Relation { get; set; }
        public List<Dictionary<string, string>> MatchResultFilters { get; set; } 
        public List<string> MatchResultFilterRules { get; set; } 
        public string Pv { get; set; } 
        public string Email { get; set; } 
    }
}
