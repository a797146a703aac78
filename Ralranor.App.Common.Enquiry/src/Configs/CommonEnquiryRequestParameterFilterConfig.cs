/*
 * Lists the values the connection search filter may offer, one list per request parameter, all
 * filled from enum values in the constructor. Setters are protected, so a subclass can narrow or
 * replace any list after the base constructor has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.Configs
{
	public class CommonEnquiryRequestParameterFilterConfig
	{
        public CommonEnquiryRequestParameterFilterConfig()
        {
            // always: all input possibilities
            IncludedMotValues = ((MoTTypeEnum[])Enum.GetValues(typeof(MoTTypeEnum))).Cast<MoTTypeEnum>().Where(item => item != MoTTypeEnum.UnknownOrAll && item != (MoTTypeEnum)34).ToList();

            // optional: pre selected by user
            DefaultActivatedMotValues = IncludedMotValues;


            /*
             * 0 .. 9 interchanges
             */
            MaxInterchangesValues = Enumerable.Range(0, 10).ToList();

            // all possible values
            WalkingSpeedValues = ((WalkingSpeedEnum[])Enum.GetValues(typeof(WalkingSpeedEnum))).Cast<WalkingSpeedEnum>().Where(item => item != WalkingSpeedEnum.Invalid).ToList();

            // obstacle possibilities
            ObstacleValues = ((ObstacleEnum[])Enum.GetValues(typeof(ObstacleEnum))).Cast<ObstacleEnum>().ToList();

            // No value is filtered out here, nor in the two lists below.
            StopEventTypeValues = ((StopEventTypeEnum[])Enum.GetValues(typeof(StopEventTypeEnum))).Cast<StopEventTypeEnum>().ToList();

            RequestedLocationTypeValues = ((TypedLocationTypeEnum[])Enum.GetValues(typeof(TypedLocationTypeEnum))).Cast<TypedLocationTypeEnum>().ToList();

            Algorithm = ((RouteTypeEnum[])Enum.GetValues(typeof(RouteTypeEnum))).Cast<RouteTypeEnum>().ToList();
        }

        public List<RouteTypeEnum> Algorithm { get; protected set; }

        public List<MoTTypeEnum> DefaultActivatedMotValues { get; protected set; }

        /// <summary>
        /// Never assigned in this class, so it stays null unless a subclass sets it.
        /// </summary>
        public List<GroupedModesOfTransport> GroupedModesOfTransport { get; protected set; }

        public List<MoTTypeEnum> IncludedMotValues { get; protected set; }

        public List<int> MaxInterchangesValues { get; protected set; }

        public List<ObstacleEnum> ObstacleValues { get; protected set; }

        public List<TypedLocationTypeEnum> RequestedLocationTypeValues { get; protected set; }

        public List<StopEventTypeEnum> StopEventTypeValues { get; protected set; }

        public List<WalkingSpeedEnum> WalkingSpeedValues { get; protected set; }
	}
}
