/*
 * Immutable summary of one connection: a reference id plus departure and arrival times. Because
 * the properties are get-only, Newtonsoft.Json fills them through the marked constructor, matching
 * JSON names to parameters.
 */
using System;
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.Models
{
    public class ConnectionAbstract
    {
        [JsonConstructor]
        public ConnectionAbstract(string referenceId, DateTime departureTime, DateTime arrivalTime)
        {
            ReferenceId = referenceId;
            DepartureTime = departureTime;
            ArrivalTime = arrivalTime;
        }

        [JsonProperty]
        public string ReferenceId { get; }

        [JsonProperty]
        public DateTime DepartureTime { get; }

        [JsonProperty]
        public DateTime ArrivalTime { get; }

    }
}
