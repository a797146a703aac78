/*
 * Stores a RequestParams search configuration in a form that can be saved, and rebuilds it.
 * FromRequestParams copies each field from the model and ToRequestParams copies them back. Counts,
 * flags, Language and RequestedTime are copied as they are. Each enum-like field and each list
 * element goes through a paired To…/From… conversion. Lists are rebuilt with Select and ToList, so
 * the model and the entry never share a list instance, and a null list stays null in both
 * directions.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    public class RequestParamsDatabaseEntry : IKeyValueDatabaseEntry
    {
        public bool IncludeFareInformation { get; set; }
        public bool IncludeIntermediateStops { get; set; }
        public int InterChangeTimeInMinutes { get; set; }
        public string Language { get; set; }
        public int MaxInterchanges { get; set; }
        public int MaxResults { get; set; }
        public int BackResults { get; set; }
        /// <summary>
        /// This and IncludedMoT start as empty lists on a new entry, but FromRequestParams always
        /// overwrites them, so an entry built from a model whose list is null holds null rather
        /// than an empty list.
        /// </summary>
        public List<DatabaseEntryMoTType> ExcludedMoT { get; set; } = new List<DatabaseEntryMoTType>();
        public List<DatabaseEntryMoTType> IncludedMoT { get; set; } = new List<DatabaseEntryMoTType>();
        /// <summary>
        /// Unlike the two MoT lists this has no initial value, so it stays null until it is
        /// assigned.
        /// </summary>
        public List<DatabaseEntryObstacle> Obstacles { get; set; }
        public DatabaseEntryTypedLocationType RequestedLocationType { get; set; }
        public System.DateTime RequestedTime { get; set; }
        public DatabaseEntryRequestMode RequestMode { get; set; }
        public DatabaseEntryStopEventType StopEventType { get; set; }
        public bool TransportABike { get; set; }
        public DatabaseEntryWalkingSpeed WalkingSpeed { get; set; }
        public DatabaseEntryRouteType Algorithm { get; set; }
        public bool IncludeNativeResultInResponse { get; set; }

        /// <summary>
        /// This has no null check of its own, so it must be called on an existing entry. The
        /// StopEventType, RequestMode, WalkingSpeed, RequestedLocationType and Algorithm
        /// conversions are applied directly to their values. Only the three lists are guarded with
        /// ?., and each one that is present produces a fresh list.
        /// </summary>
        public RequestParams ToRequestParams()
        {
            return new RequestParams
            {
                StopEventType = StopEventType.ToStopEventType(),
                MaxResults = MaxResults,
                BackResults = BackResults,
                RequestedTime = RequestedTime,
                RequestMode = RequestMode.ToRequestMode(),
                IncludedMoT = IncludedMoT?.Select(mot => mot.ToMoTType()).ToList(),
                InterChangeTimeInMinutes = InterChangeTimeInMinutes,
                MaxInterchanges = MaxInterchanges,
                WalkingSpeed = WalkingSpeed.ToWalkingSpeed(),
                Obstacles = Obstacles?.Select(obst => obst.ToObstacle()).ToList(),
                Language = Language,
                IncludeIntermediateStops = IncludeIntermediateStops,
                IncludeFareInformation = IncludeFareInformation,
                RequestedLocationType = RequestedLocationType.ToTypedLocationType(),
                Algorithm = Algorithm.ToRouteType(),
                IncludeNativeResultInResponse = IncludeNativeResultInResponse,
                TransportABike = TransportABike,
                ExcludedMoT = ExcludedMoT?.Select(mot => mot.ToMoTType()).ToList(),
            };
        }

        public static RequestParamsDatabaseEntry FromRequestParams(RequestParams requestParams)
        {
            // A null model gives a null entry, so the connection and station monitor entries can
            // pass a missing RequestParams straight through without checking it first.
            if (requestParams == null)
            {
                return null;
            }

            return new RequestParamsDatabaseEntry
            {
                StopEventType = requestParams.StopEventType.FromStopEventType(),
                MaxResults = requestParams.MaxResults,
                BackResults = requestParams.BackResults,
                RequestedTime = requestParams.RequestedTime,
                RequestMode = requestParams.RequestMode.FromRequestMode(),
                IncludedMoT = requestParams.IncludedMoT?.Select(mot => mot.FromMoTType()).ToList(),
                InterChangeTimeInMinutes = requestParams.InterChangeTimeInMinutes,
                MaxInterchanges = requestParams.MaxInterchanges,
                WalkingSpeed = requestParams.WalkingSpeed.FromWalkingSpeed(),
                Obstacles = requestParams.Obstacles?.Select(obst => obst.FromObstacle()).ToList(),
                Language = requestParams.Language,
                IncludeIntermediateStops = requestParams.IncludeIntermediateStops,
                IncludeFareInformation = requestParams.IncludeFareInformation,
                RequestedLocationType = requestParams.RequestedLocationType.FromTypedLocationType(),
                Algorithm = requestParams.Algorithm.FromRouteType(),
                IncludeNativeResultInResponse = requestParams.IncludeNativeResultInResponse,
                TransportABike = requestParams.TransportABike,
                ExcludedMoT = requestParams.ExcludedMoT?.Select(mot => mot.FromMoTType()).ToList()
            };
        }
    }
}
