/*
 * Turns the values of travel enquiry request parameters into readable, localized strings. GetText
 * tests the object's runtime type in a fixed order. It sends single enum values to small switch
 * helpers or to the travel enquiry helper, and reduces lists to a one-word summary text. Every
 * localized text is fetched through the resource cache service. Anything unmatched, including
 * null, yields an empty string.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Definitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Enquiry.Utilities
{
    public class RequestParameterStringMapping
    {
        /// <summary>
        /// Used to look up the travel enquiry helper on each mode-of-transport call, not once at
        /// construction.
        /// </summary>
        private readonly ICoreApp _coreApp;
        private readonly IResourcesCacheService _resourcesCacheService;

        public RequestParameterStringMapping(ICoreApp coreApp, IResourcesCacheService resourcesCacheService)
        {
            _coreApp = coreApp;
            _resourcesCacheService = resourcesCacheService;
        }

        /// <summary>
        /// Übersetzt Enum-Werte in lesbare Strings.
        /// </summary>
        public string GetText(object item)
        {
            // Enum.IsDefined makes a cast number with no named member fall through the remaining
            // checks to the empty string at the end, never reaching the switch.
            if (item is WalkingSpeedEnum walkingSpeed && Enum.IsDefined(typeof(WalkingSpeedEnum), walkingSpeed))
                return GetWalkingSpeedString(walkingSpeed);

            if (item is ObstacleEnum obstacle && Enum.IsDefined(typeof(ObstacleEnum), obstacle))
                return GetObstacleString(obstacle);

            if (item is MoTTypeEnum motType && Enum.IsDefined(typeof(MoTTypeEnum), motType))
                return _coreApp.GetService<ITravelEnquiryHelper>().Naming.GetTextForModeOfTransport(motType);

            // The group's Name is itself a text resource key, so the shown text is resolved here
            // rather than taken from the group.
            if (item is GroupedModesOfTransport groupedModeOfTransport)
                return GetResString(groupedModeOfTransport.Name);

            // Returned as plain digits, with no resource lookup or unit text.
            if (item is int ttl)
                return ttl.ToString();
            
            // Individual obstacles are never named: an empty list reads as unrestricted, and one
            // or more entries give the same active-filter text.
            if (item is List<ObstacleEnum> obstacles)
                return obstacles.Count == 0 ? GetResString(Text.ENQUIRY_FILTER_UNRESTRICTED) : GetResString(Text.ENQUIRY_FILTER_ACTIVE_FILTER);

            if (item is List<MoTTypeEnum> allowedMots)
            {
                // Walk and UnknownOrAll are dropped before comparing, so their presence in the list
                // never changes the result.
                var selectableModesNames = allowedMots.Where(mot => (mot != MoTTypeEnum.Walk && mot != MoTTypeEnum.UnknownOrAll)).ToList();
                // Unrestricted means every enum name except Walk and UnknownOrAll, e.g. 10 names
                // give 8 selectable modes. This count follows the enum automatically when members
                // are added.
                var prefilteredModesCount = Enum.GetNames(typeof(MoTTypeEnum)).Length - 2; // -2 wegen "Walk" und "UnknownOrAll"
                // Only counts are compared, not which modes are present. A repeated mode is
                // counted each time, and any count other than the full one reads as restricted.
                return selectableModesNames.Count == prefilteredModesCount ? GetResString(Text.ENQUIRY_FILTER_UNRESTRICTED) : GetResString(Text.ENQUIRY_FILTER_RESTRICTED);
            }

            return "";
        }

        // Hilfsmethoden für die direkten Übersetzungen
        private string GetWalkingSpeedString(WalkingSpeedEnum value)
        {
            // A defined member not listed among these four arms yields an empty string.
            return value switch
            {
                WalkingSpeedEnum.VerySlow => GetResString(Text.ENQUIRY_WALKING_SPEED_VERY_SLOW),
                WalkingSpeedEnum.Slow => GetResString(Text.ENQUIRY_WALKING_SPEED_SLOW),
                WalkingSpeedEnum.Normal => GetResString(Text.ENQUIRY_WALKING_SPEED_NORMAL),
                WalkingSpeedEnum.Fast => GetResString(Text.ENQUIRY_WALKING_SPEED_FAST),
                _ => ""
            };
        }

        private string GetObstacleString(ObstacleEnum value)
        {
            // The same default applies to any defined obstacle without an arm here.
            return value switch
            {
                ObstacleEnum.Step => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_STEP),
                ObstacleEnum.Stairway =>  GetResString(Text.ENQUIRY_FILTER_OBSTCALE_STAIRWAY),
                ObstacleEnum.Elevator => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_ELEVATOR),
                ObstacleEnum.Escalator => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_ESCALATOR),
                ObstacleEnum.HighEntryVehicles => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_HIGH_ENTRY_VEHICLES),
                ObstacleEnum.Ramp => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_RAMP),
                ObstacleEnum.WalkDistance => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_WALK_DISTANCE),
                ObstacleEnum.ConveyBelt => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_CONVEY_BELT),
                ObstacleEnum.Wheelchair => GetResString(Text.ENQUIRY_FILTER_OBSTCALE_WHEELCHAIR),
                _ => ""
            };
        }

        private string GetResString(ITextResource resEnum)
        {
            // This is the single path through which every localized text in this class is fetched.
            return _resourcesCacheService.GetResString(resEnum);
        }
    }
}
