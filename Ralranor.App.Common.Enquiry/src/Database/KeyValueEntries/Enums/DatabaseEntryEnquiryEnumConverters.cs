/*
 * Extension methods convert between the enums stored in key-value database entries and the
 * matching TravelEnquiry definition enums, with one To/From pair for each of eight enum families.
 * Each method maps members with the same name to each other, using a switch or, for request mode,
 * an if. A value with no case gets a fixed default for its family. A round-trip To then From gives
 * back the original value only for members that have their own case, or that happen to equal the
 * default.
 */
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Adding a member to either side of a family needs a case in both the To and the From method.
    /// Without it, the new value silently becomes that family's default when read or written, and
    /// nothing reports the loss.
    /// </summary>
    public static class DatabaseEntryEnquiryEnumConverters
    {
        #region TypedLocationType

        /// <summary>
        /// Reads a stored location type back into the definition enum. For example, a stored Stop
        /// returns TypedLocationTypeEnum.Stop, and FromTypedLocationType turns that back into
        /// DatabaseEntryTypedLocationType.Stop, so listed members round-trip unchanged.
        /// </summary>
        public static TypedLocationTypeEnum ToTypedLocationType(
            this DatabaseEntryTypedLocationType type)
        {
            switch (type)
            {
                case DatabaseEntryTypedLocationType.Address:
                    return TypedLocationTypeEnum.Address;
                case DatabaseEntryTypedLocationType.City:
                    return TypedLocationTypeEnum.City;
                case DatabaseEntryTypedLocationType.Coordinate:
                    return TypedLocationTypeEnum.Coordinate;
                case DatabaseEntryTypedLocationType.District:
                    return TypedLocationTypeEnum.District;
                case DatabaseEntryTypedLocationType.POI:
                    return TypedLocationTypeEnum.POI;
                case DatabaseEntryTypedLocationType.Stop:
                    return TypedLocationTypeEnum.Stop;
                case DatabaseEntryTypedLocationType.StopPlace:
                    return TypedLocationTypeEnum.StopPlace;
                case DatabaseEntryTypedLocationType.TariffContext:
                    return TypedLocationTypeEnum.TariffContext;
                case DatabaseEntryTypedLocationType.UnknownOrAll:
                    return TypedLocationTypeEnum.UnknownOrAll;
                // The explicit UnknownOrAll case above returns the same value as this default.
                // Undefined numeric values cast to the enum therefore merge with UnknownOrAll and
                // cannot be told apart after conversion.
                default:
                    return TypedLocationTypeEnum.UnknownOrAll;
            }
        }

        /// <summary>
        /// Inverse of ToTypedLocationType with the same cases and the same UnknownOrAll fallback,
        /// used when a definition value is written into a database entry.
        /// </summary>
        public static DatabaseEntryTypedLocationType FromTypedLocationType(
            this TypedLocationTypeEnum type)
        {
            switch (type)
            {
                case TypedLocationTypeEnum.Address:
                    return DatabaseEntryTypedLocationType.Address;
                case TypedLocationTypeEnum.City:
                    return DatabaseEntryTypedLocationType.City;
                case TypedLocationTypeEnum.Coordinate:
                    return DatabaseEntryTypedLocationType.Coordinate;
                case TypedLocationTypeEnum.District:
                    return DatabaseEntryTypedLocationType.District;
                case TypedLocationTypeEnum.POI:
                    return DatabaseEntryTypedLocationType.POI;
                case TypedLocationTypeEnum.Stop:
                    return DatabaseEntryTypedLocationType.Stop;
                case TypedLocationTypeEnum.StopPlace:
                    return DatabaseEntryTypedLocationType.StopPlace;
                case TypedLocationTypeEnum.TariffContext:
                    return DatabaseEntryTypedLocationType.TariffContext;
                case TypedLocationTypeEnum.UnknownOrAll:
                    return DatabaseEntryTypedLocationType.UnknownOrAll;
                default:
                    return DatabaseEntryTypedLocationType.UnknownOrAll;
            }
        }

        #endregion TypedLocationType

        #region LocationAddInfoType

        /// <summary>
        /// Only CurrentPosition and FromMap have cases. DatabaseEntryLocationAddInfoType.None has
        /// no case of its own and reaches LocationAddInfoTypeEnum.None through the default, as does
        /// any undefined value.
        /// </summary>
        public static LocationAddInfoTypeEnum ToLocationAddInfoType(
            this DatabaseEntryLocationAddInfoType type)
        {
            switch (type)
            {
                case DatabaseEntryLocationAddInfoType.CurrentPosition:
                    return LocationAddInfoTypeEnum.CurrentPosition;
                case DatabaseEntryLocationAddInfoType.FromMap:
                    return LocationAddInfoTypeEnum.FromMap;
                // The fallback is None, so an unrecognised stored value reads as if no additional
                // location info was recorded.
                default:
                    return LocationAddInfoTypeEnum.None;
            }
        }

        /// <summary>
        /// Mirror of ToLocationAddInfoType. Anything other than CurrentPosition or FromMap,
        /// including LocationAddInfoTypeEnum.None, is stored as
        /// DatabaseEntryLocationAddInfoType.None.
        /// </summary>
        public static DatabaseEntryLocationAddInfoType FromLocationAddInfoType(
            this LocationAddInfoTypeEnum type)
        {
            switch (type)
            {
                case LocationAddInfoTypeEnum.CurrentPosition:
                    return DatabaseEntryLocationAddInfoType.CurrentPosition;
                case LocationAddInfoTypeEnum.FromMap:
                    return DatabaseEntryLocationAddInfoType.FromMap;
                default:
                    return DatabaseEntryLocationAddInfoType.None;
            }
        }

        #endregion LocationAddInfoType

        #region MoTType

        /// <summary>
        /// Maps each named stored mode of transport to the definition member of the same name.
        /// DatabaseEntryMoTType.UnknownOrAll has no case and becomes MoTTypeEnum.UnknownOrAll only
        /// through the default.
        /// </summary>
        public static MoTTypeEnum ToMoTType(this DatabaseEntryMoTType type)
        {
            switch (type)
            {
                case DatabaseEntryMoTType.AirportShuttle:
                    return MoTTypeEnum.AirportShuttle;
                case DatabaseEntryMoTType.CityBus:
                    return MoTTypeEnum.CityBus;
                case DatabaseEntryMoTType.ExpressBus:
                    return MoTTypeEnum.ExpressBus;
                case DatabaseEntryMoTType.Ferry:
                    return MoTTypeEnum.Ferry;
                case DatabaseEntryMoTType.FunicularService:
                    return MoTTypeEnum.FunicularService;
                case DatabaseEntryMoTType.HighSpeedTrain:
                    return MoTTypeEnum.HighSpeedTrain;
                case DatabaseEntryMoTType.OnDemandTraffic:
                    return MoTTypeEnum.OnDemandTraffic;
                case DatabaseEntryMoTType.RailReplacementService:
                    return MoTTypeEnum.RailReplacementService;
                case DatabaseEntryMoTType.RegionalBus:
                    return MoTTypeEnum.RegionalBus;
                case DatabaseEntryMoTType.RegionalExpress:
                    return MoTTypeEnum.RegionalExpress;
                case DatabaseEntryMoTType.RegionalTrain:
                    return MoTTypeEnum.RegionalTrain;
                case DatabaseEntryMoTType.Ropeway:
                    return MoTTypeEnum.Ropeway;
                case DatabaseEntryMoTType.SuburbanTrain:
                    return MoTTypeEnum.SuburbanTrain;
                case DatabaseEntryMoTType.Tram:
                    return MoTTypeEnum.Tram;
                case DatabaseEntryMoTType.Trolleybus:
                    return MoTTypeEnum.Trolleybus;
                case DatabaseEntryMoTType.Underground:
                    return MoTTypeEnum.Underground;
                case DatabaseEntryMoTType.Walk:
                    return MoTTypeEnum.Walk;
                // Any stored mode without a case, for example an undefined value cast to the enum,
                // becomes UnknownOrAll rather than causing an error.
                default:
                    return MoTTypeEnum.UnknownOrAll;
            }
        }

        /// <summary>
        /// Inverse of ToMoTType. MoTTypeEnum.UnknownOrAll and any mode without a case are both
        /// written as DatabaseEntryMoTType.UnknownOrAll, so a mode added only to MoTTypeEnum would
        /// be stored as UnknownOrAll.
        /// </summary>
        public static DatabaseEntryMoTType FromMoTType(this MoTTypeEnum type)
        {
            switch (type)
            {
                case MoTTypeEnum.AirportShuttle:
                    return DatabaseEntryMoTType.AirportShuttle;
                case MoTTypeEnum.CityBus:
                    return DatabaseEntryMoTType.CityBus;
                case MoTTypeEnum.ExpressBus:
                    return DatabaseEntryMoTType.ExpressBus;
                case MoTTypeEnum.Ferry:
                    return DatabaseEntryMoTType.Ferry;
                case MoTTypeEnum.FunicularService:
                    return DatabaseEntryMoTType.FunicularService;
                case MoTTypeEnum.HighSpeedTrain:
                    return DatabaseEntryMoTType.HighSpeedTrain;
                case MoTTypeEnum.OnDemandTraffic:
                    return DatabaseEntryMoTType.OnDemandTraffic;
                case MoTTypeEnum.RailReplacementService:
                    return DatabaseEntryMoTType.RailReplacementService;
                case MoTTypeEnum.RegionalBus:
                    return DatabaseEntryMoTType.RegionalBus;
                case MoTTypeEnum.RegionalExpress:
                    return DatabaseEntryMoTType.RegionalExpress;
                case MoTTypeEnum.RegionalTrain:
                    return DatabaseEntryMoTType.RegionalTrain;
                case MoTTypeEnum.Ropeway:
                    return DatabaseEntryMoTType.Ropeway;
                case MoTTypeEnum.SuburbanTrain:
                    return DatabaseEntryMoTType.SuburbanTrain;
                case MoTTypeEnum.Tram:
                    return DatabaseEntryMoTType.Tram;
                case MoTTypeEnum.Trolleybus:
                    return DatabaseEntryMoTType.Trolleybus;
                case MoTTypeEnum.Underground:
                    return DatabaseEntryMoTType.Underground;
                case MoTTypeEnum.Walk:
                    return DatabaseEntryMoTType.Walk;
                default:
                    return DatabaseEntryMoTType.UnknownOrAll;
            }
        }

        #endregion MoTType

        #region Obstacle

        /// <summary>
        /// Unlike most families here, the fallback is a real obstacle, WalkDistance, which also has
        /// its own case. For example, an undefined stored value becomes ObstacleEnum.WalkDistance,
        /// and FromObstacle then writes it back as DatabaseEntryObstacle.WalkDistance, replacing
        /// the value that was read.
        /// </summary>
        public static ObstacleEnum ToObstacle(this DatabaseEntryObstacle type)
        {
            switch (type)
            {
                case DatabaseEntryObstacle.ConveyBelt:
                    return ObstacleEnum.ConveyBelt;
                case DatabaseEntryObstacle.Elevator:
                    return ObstacleEnum.Elevator;
                case DatabaseEntryObstacle.Escalator:
                    return ObstacleEnum.Escalator;
                case DatabaseEntryObstacle.HighEntryVehicles:
                    return ObstacleEnum.HighEntryVehicles;
                case DatabaseEntryObstacle.Ramp:
                    return ObstacleEnum.Ramp;
                case DatabaseEntryObstacle.Stairway:
                    return ObstacleEnum.Stairway;
                case DatabaseEntryObstacle.Step:
                    return ObstacleEnum.Step;
                case DatabaseEntryObstacle.WalkDistance:
                    return ObstacleEnum.WalkDistance;
                case DatabaseEntryObstacle.Wheelchair:
                    return ObstacleEnum.Wheelchair;
                // This default matches the WalkDistance case above, so unknown input and a genuine
                // WalkDistance give the same result.
                default:
                    return ObstacleEnum.WalkDistance;
            }
        }

        /// <summary>
        /// Inverse of ToObstacle with the same fallback to WalkDistance. An obstacle without a case
        /// is therefore stored as WalkDistance, not dropped.
        /// </summary>
        public static DatabaseEntryObstacle FromObstacle(this ObstacleEnum type)
        {
            switch (type)
            {
                case ObstacleEnum.ConveyBelt:
                    return DatabaseEntryObstacle.ConveyBelt;
                case ObstacleEnum.Elevator:
                    return DatabaseEntryObstacle.Elevator;
                case ObstacleEnum.Escalator:
                    return DatabaseEntryObstacle.Escalator;
                case ObstacleEnum.HighEntryVehicles:
                    return DatabaseEntryObstacle.HighEntryVehicles;
                case ObstacleEnum.Ramp:
                    return DatabaseEntryObstacle.Ramp;
                case ObstacleEnum.Stairway:
                    return DatabaseEntryObstacle.Stairway;
                case ObstacleEnum.Step:
                    return DatabaseEntryObstacle.Step;
                case ObstacleEnum.WalkDistance:
                    return DatabaseEntryObstacle.WalkDistance;
                case ObstacleEnum.Wheelchair:
                    return DatabaseEntryObstacle.Wheelchair;
                // Reached only by values with no case above. They are written as WalkDistance, the
                // same as a real WalkDistance entry.
                default:
                    return DatabaseEntryObstacle.WalkDistance;
            }
        }

        #endregion Obstacle

        #region StopEventType

        /// <summary>
        /// Arrival, Both, Departure, Disruption and Info map directly.
        /// DatabaseEntryStopEventType.All has no case and reaches StopEventTypeEnum.All through the
        /// default.
        /// </summary>
        public static StopEventTypeEnum ToStopEventType(
            this DatabaseEntryStopEventType type)
        {
            switch (type)
            {
                case DatabaseEntryStopEventType.Arrival:
                    return StopEventTypeEnum.Arrival;
                case DatabaseEntryStopEventType.Both:
                    return StopEventTypeEnum.Both;
                case DatabaseEntryStopEventType.Departure:
                    return StopEventTypeEnum.Departure;
                case DatabaseEntryStopEventType.Disruption:
                    return StopEventTypeEnum.Disruption;
                case DatabaseEntryStopEventType.Info:
                    return StopEventTypeEnum.Info;
                // All is the catch-all, so an unrecognised stored event type widens to All instead
                // of narrowing to one event kind.
                default:
                    return StopEventTypeEnum.All;
            }
        }

        /// <summary>
        /// Inverse of ToStopEventType. StopEventTypeEnum.All and any value without a case are both
        /// stored as DatabaseEntryStopEventType.All.
        /// </summary>
        public static DatabaseEntryStopEventType FromStopEventType(this StopEventTypeEnum type)
        {
            switch (type)
            {
                case StopEventTypeEnum.Arrival:
                    return DatabaseEntryStopEventType.Arrival;
                case StopEventTypeEnum.Both:
                    return DatabaseEntryStopEventType.Both;
                case StopEventTypeEnum.Departure:
                    return DatabaseEntryStopEventType.Departure;
                case StopEventTypeEnum.Disruption:
                    return DatabaseEntryStopEventType.Disruption;
                case StopEventTypeEnum.Info:
                    return DatabaseEntryStopEventType.Info;
                default:
                    return DatabaseEntryStopEventType.All;
            }
        }

        #endregion StopEventType

        #region WalkingSpeed

        /// <summary>
        /// Only Fast, Slow and VerySlow have cases. Normal and any undefined value fall through to
        /// the default, so a stored Normal reads back as WalkingSpeedEnum.Normal.
        /// </summary>
        public static WalkingSpeedEnum ToWalkingSpeed(
            this DatabaseEntryWalkingSpeed type)
        {
            switch (type)
            {
                case DatabaseEntryWalkingSpeed.Fast:
                    return WalkingSpeedEnum.Fast;
                case DatabaseEntryWalkingSpeed.Slow:
                    return WalkingSpeedEnum.Slow;
                case DatabaseEntryWalkingSpeed.VerySlow:
                    return WalkingSpeedEnum.VerySlow;
                default:
                    return WalkingSpeedEnum.Normal;
            }
        }

        /// <summary>
        /// Inverse of ToWalkingSpeed. Anything that is not Fast, Slow or VerySlow is stored as
        /// Normal.
        /// </summary>
        public static DatabaseEntryWalkingSpeed FromWalkingSpeed(this WalkingSpeedEnum type)
        {
            switch (type)
            {
                case WalkingSpeedEnum.Fast:
                    return DatabaseEntryWalkingSpeed.Fast;
                case WalkingSpeedEnum.Slow:
                    return DatabaseEntryWalkingSpeed.Slow;
                case WalkingSpeedEnum.VerySlow:
                    return DatabaseEntryWalkingSpeed.VerySlow;
                default:
                    return DatabaseEntryWalkingSpeed.Normal;
            }
        }

        #endregion WalkingSpeed

        #region RouteType

        /// <summary>
        /// Fastest, LeastCosts, MinChanges and Shortest map by name. ApplyNoAlgorithm has no case
        /// and, like any undefined value, becomes RouteTypeEnum.ApplyNoAlgorithm through the
        /// default.
        /// </summary>
        public static RouteTypeEnum ToRouteType(this DatabaseEntryRouteType type)
        {
            switch (type)
            {
                case DatabaseEntryRouteType.Fastest:
                    return RouteTypeEnum.Fastest;
                case DatabaseEntryRouteType.LeastCosts:
                    return RouteTypeEnum.LeastCosts;
                case DatabaseEntryRouteType.MinChanges:
                    return RouteTypeEnum.MinChanges;
                case DatabaseEntryRouteType.Shortest:
                    return RouteTypeEnum.Shortest;
                // Unrecognised stored route types turn into ApplyNoAlgorithm rather than into any
                // particular routing preference.
                default:
                    return RouteTypeEnum.ApplyNoAlgorithm;
            }
        }

        /// <summary>
        /// Inverse of ToRouteType. A route type without a case is stored as
        /// DatabaseEntryRouteType.ApplyNoAlgorithm.
        /// </summary>
        public static DatabaseEntryRouteType FromRouteType(this RouteTypeEnum type)
        {
            switch (type)
            {
                case RouteTypeEnum.Fastest:
                    return DatabaseEntryRouteType.Fastest;
                case RouteTypeEnum.LeastCosts:
                    return DatabaseEntryRouteType.LeastCosts;
                case RouteTypeEnum.MinChanges:
                    return DatabaseEntryRouteType.MinChanges;
                case RouteTypeEnum.Shortest:
                    return DatabaseEntryRouteType.Shortest;
                default:
                    return DatabaseEntryRouteType.ApplyNoAlgorithm;
            }
        }

        #endregion RouteType

        #region RequestMode

        /// <summary>
        /// Uses a single equality test instead of a switch. Only Flexible is checked, so Strict and
        /// any other value, defined or not, come out as RequestModeEnum.Strict.
        /// </summary>
        public static RequestModeEnum ToRequestMode(this DatabaseEntryRequestMode type)
        {
            if (type == DatabaseEntryRequestMode.Flexible)
            {
                return RequestModeEnum.Flexible;
            }
            else
            {
                // Reached for every value other than Flexible, which makes Strict the fallback for
                // this family.
                return RequestModeEnum.Strict;
            }
        }

        /// <summary>
        /// Inverse of ToRequestMode with the same rule: only RequestModeEnum.Flexible is stored as
        /// Flexible, and everything else is stored as Strict.
        /// </summary>
        public static DatabaseEntryRequestMode FromRequestMode(this RequestModeEnum type)
        {
            if (type == RequestModeEnum.Flexible)
            {
                return DatabaseEntryRequestMode.Flexible;
            }
            else
            {
                return DatabaseEntryRequestMode.Strict;
            }
        }

        #endregion RequestMode
    }
}
