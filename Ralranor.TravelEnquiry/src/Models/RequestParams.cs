using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;
using Newtonsoft.Json;


namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Parameters for the connection query
    /// </summary>
    public class RequestParams
    {
        /// <summary>
        /// Gets or sets the excluded MoT.
        /// </summary>
        /// <value>
        /// The excluded MoT.
        /// </value>
        public List<MoTTypeEnum> ExcludedMoT { get; set; } = new List<MoTTypeEnum>();

        /// <summary>
        /// Gets or sets the included MoT.
        /// </summary>
        /// <value>
        /// The included MoT.
        /// </value>
        public List<MoTTypeEnum> IncludedMoT { get; set; } = new List<MoTTypeEnum>();

        /// <summary>
        /// Should the detailed fare information (zones, tariff) be included?
        /// </summary>
        /// <value>
        /// <c>true</c> if [include fare information]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeFareInformation { get; set; }

        /// <summary>
        /// Should the detailed way of the connection be included?
        /// </summary>
        /// <value>
        /// <c>true</c> if [include intermediate stops]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeIntermediateStops { get; set; }

        /// <summary>
        /// Optional value, Could be 0 if it's not used
        /// </summary>
        /// <value>
        /// The inter change time in minutes.
        /// </value>
        public int InterChangeTimeInMinutes {get;set;}

        /// <summary>
        /// Gets or sets the language.
        /// This value could have impact on results, if results
        /// depend on availability for desired culture 
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the maximum interchanges each way (zero if undefined)
        /// </summary>
        /// <value>
        /// The maximum interchanges.
        /// </value>
        public int MaxInterchanges { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of connections results.
        /// Zero should fetch all results else from 1..n
        /// </summary>
        /// <value>
        /// The maximum results.
        /// </value>
        public int MaxResults {get;set;}

        /// <summary>
        /// Gets or sets the back results.
        /// Zero should fetch all results else from 1..n
        /// </summary>
        /// <value>
        /// The back results.
        /// </value>
        public int BackResults { get; set; }

        /// <summary>
        /// Gets all obstacles which should be avoided.
        /// This information would normally needed by travelers with special needs (pram, wheelseat, bike)
        /// </summary>
        /// <value>
        /// The obstacles.
        /// </value>
        public List<ObstacleEnum> Obstacles { get; set; }
        /// <summary>
        /// Gets or sets the type of the requested location (stop or address)
        /// Will be used for all endpoints
        /// </summary>
        /// <value>
        /// The type of the requested location.
        /// </value>
        public TypedLocationTypeEnum RequestedLocationType { get; set; }

        /// <summary>
        /// Gets or sets the requested time.
        /// </summary>
        /// <value>
        /// The requested time.
        /// </value>
        public DateTime RequestedTime { get; set; }

        /// <summary>
        /// Gets or sets the request mode.
        /// This Value should be Flexible for normal usage
        /// </summary>
        /// <value>
        /// The request mode.
        /// </value>
        public RequestModeEnum RequestMode { get; set; }

        /// <summary>
        /// Gets or sets the type of the stop event. What kind of connection is requested (timing)
        /// </summary>
        /// <value>
        /// The type of the stop event.
        /// </value>
        public StopEventTypeEnum StopEventType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [transport a bike].
        /// A value, which could lead for only trails, which can be used for travel with an carried bike
        /// </summary>
        /// <value>
        ///   <c>true</c> if [transport a bike]; otherwise, <c>false</c>.
        /// </value>
        public bool TransportABike { get; set; }

        /// <summary>
        /// Gets or sets the walking speed.
        /// </summary>
        /// <value>
        /// The walking speed.
        /// </value>
        public WalkingSpeedEnum WalkingSpeed { get; set; }

        /// <summary>
        /// Excludes the mot.
        /// Returns MoT's from included results
        /// </summary>
        /// <param name="value">The value.</param>
        public void ExcludeMoT(MoTTypeEnum value)
        {
            // The two lists stay disjoint: adding to one removes the value from the other. A
            // repeated call is a no-op.
            if (!ExcludedMoT.Contains(value))
            {
                ExcludedMoT.Add(value);
                IncludedMoT.Remove(value);
            }
        }

        /// <summary>
        /// Includes the mot.
        /// Removes MoT from available exclusion list if available.
        /// </summary>
        /// <param name="value">The value.</param>
        public void IncludeMoT(MoTTypeEnum value)
        {
            if (!IncludedMoT.Contains(value))
            {
                IncludedMoT.Add(value);
                ExcludedMoT.Remove(value);
            }
        }

        /// <summary>
        /// Gets or sets the algorithm.
        /// Provider specific. Only effective for NextBase
        /// </summary>
        /// <value>
        /// The algorithm.
        /// </value>
        public RouteTypeEnum Algorithm { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include native result in response].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include native result in response]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeNativeResultInResponse { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestParams"/> class.
        /// </summary>
        public RequestParams()
        {
            StopEventType = StopEventTypeEnum.All;
            // Default is four results, not zero, which would fetch all.
            MaxResults = 4;
            BackResults = 0;
            RequestedTime = DateTime.Now;
            RequestMode = RequestModeEnum.Flexible;
            // A copy is taken so later changes do not affect the shared static default list.
            IncludedMoT = new List<MoTTypeEnum>(IncludeAll);
            InterChangeTimeInMinutes = 0;
            MaxInterchanges = 5;
            WalkingSpeed = WalkingSpeedEnum.Normal;
            Obstacles = new List<ObstacleEnum>();
            // The default language is "de", not the system culture.
            Language = "de";
            IncludeIntermediateStops = true;
            IncludeFareInformation = true;
            RequestedLocationType = TypedLocationTypeEnum.UnknownOrAll;
            Algorithm = RouteTypeEnum.ApplyNoAlgorithm;
            IncludeNativeResultInResponse = false;
            TransportABike = false;
        }
        /// <summary>
        /// Json.NET picks this constructor, so no defaults from the other constructor apply.
        /// MaxResults, MaxInterchanges and the MoT selection come only from the JSON. Obstacles
        /// stays null if it is absent. IncludedMoT and ExcludedMoT still start empty through their
        /// initializers.
        /// </summary>
        [JsonConstructor]
        public RequestParams(string dasIstUmNJSONAuszutricksen = null)
        {
        }

        /// <summary>
        /// The include all
        /// </summary>
        private static readonly List<MoTTypeEnum> IncludeAll = new List<MoTTypeEnum> {
        MoTTypeEnum.CityBus,
        MoTTypeEnum.Underground,
        MoTTypeEnum.SuburbanTrain,
        MoTTypeEnum.Tram,
        MoTTypeEnum.HighSpeedTrain,
        MoTTypeEnum.RegionalBus,
        MoTTypeEnum.RegionalTrain,
        MoTTypeEnum.RegionalExpress,
        MoTTypeEnum.AirportShuttle,
        MoTTypeEnum.ExpressBus,
        MoTTypeEnum.Ferry,
        MoTTypeEnum.OnDemandTraffic,
        MoTTypeEnum.Walk,
        MoTTypeEnum.FunicularService,
        MoTTypeEnum.Ropeway,
            };
    }
}
