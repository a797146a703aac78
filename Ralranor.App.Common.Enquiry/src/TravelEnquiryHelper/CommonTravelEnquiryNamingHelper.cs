/*
 * Builds the display texts for the enquiry screens: transport line and destination,
 * mode-of-transport names, stop and track labels, and request date lines. Every localized word
 * comes through GetResString from the injected resource cache service, so the wording shown
 * depends on that service's resources. A stop name or track gets a location-type word, such as the
 * platform text, in front only when it starts with a digit and has a type other than UnknownOrAll.
 * Names that start with a letter are shown unchanged. Unmapped enum values and missing inputs
 * yield empty strings rather than exceptions, except in GetConnectionRequestDateTimeString, which
 * needs a non-null parameter object.
 */
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System.Linq;
using System.Text;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.Enquiry.Contracts;

namespace Ralranor.App.Common.Enquiry.TravelEnquiryHelper
{
    public class CommonTravelEnquiryNamingHelper : ITravelEnquiryNamingHelper
    {
        /// <summary>
        /// Source of all localized strings, injected once through the constructor and used by every
        /// text lookup below.
        /// </summary>
        private readonly IResourcesCacheService _resourcesCacheService;

        public CommonTravelEnquiryNamingHelper(IResourcesCacheService resourcesCacheService)
        {
            _resourcesCacheService = resourcesCacheService;
        }

        /// <inheritdoc />
        public string GetMeansOfTransportName(MoTTypeEnum? moTType, Transport transport)
        {
            StringBuilder moTTypeName = new StringBuilder();

            // The full line name is used for every transport except walking. A walk always gets
            // the localized walk text, even if it carries a Fullname.
            if (!string.IsNullOrWhiteSpace(transport?.Fullname) && transport.Type != MoTTypeEnum.Walk)
            {
                moTTypeName.Append(transport.Fullname);
            }
            else if (transport?.Type == MoTTypeEnum.Walk)
            {
                moTTypeName.Append(GetTextForModeOfTransport(MoTTypeEnum.Walk));
            }

            // Example: Fullname "S1" with destination "Airport" gives "S1 - Airport", an empty
            // Fullname gives just "Airport", and a null transport gives an empty string.
            if (!string.IsNullOrWhiteSpace(transport?.Destination?.Name))
            {
                // The separator is only written between two parts, so the text never starts with a
                // dash.
                if (moTTypeName.Length > 0)
                {
                    moTTypeName.Append(" - ");
                }

                moTTypeName.Append(transport.Destination.Name);
            }


            return moTTypeName.ToString();
        }


        /// <inheritdoc />
        public string GetTextForModeOfTransport(MoTTypeEnum mot)
        {
            // Values without a case fall to the default and produce an empty name, so each
            // MoTTypeEnum member that should be shown needs its own case here.
            switch (mot)
            {
                case MoTTypeEnum.UnknownOrAll:
                    return GetResString(Text.MOT_UNKNOWN);
                case MoTTypeEnum.CityBus:
                    return GetResString(Text.MOT_CITYBUS);
                case MoTTypeEnum.Underground:
                    return GetResString(Text.MOT_UNDERGROUND);
                case MoTTypeEnum.SuburbanTrain:
                    return GetResString(Text.MOT_SUBURBAN_TRAIN);
                case MoTTypeEnum.Tram:
                    return GetResString(Text.MOT_TRAM);
                case MoTTypeEnum.HighSpeedTrain:
                    return GetResString(Text.MOT_HIGHSPEED_TRAIN);
                case MoTTypeEnum.RegionalBus:
                    return GetResString(Text.MOT_REGIONAL_BUS);
                case MoTTypeEnum.RegionalTrain:
                    return GetResString(Text.MOT_REGIONAL_TRAIN);
                case MoTTypeEnum.RegionalExpress:
                    return GetResString(Text.MOT_REGIONAL_EXPRESS);
                case MoTTypeEnum.ExpressBus:
                    return GetResString(Text.MOT_EXPRESS_BUS);
                case MoTTypeEnum.AirportShuttle:
                    return GetResString(Text.MOT_AIRPORT_SHUTTLE);
                case MoTTypeEnum.Ferry:
                    return GetResString(Text.MOT_FERRY);
                case MoTTypeEnum.OnDemandTraffic:
                    return GetResString(Text.MOT_ON_DEMAND_TRAFFIC);
                case MoTTypeEnum.Walk:
                    return GetResString(Text.MOT_WALK);
                case MoTTypeEnum.FunicularService:
                    return GetResString(Text.MOT_FUNICULAR_SERVICE);
                case MoTTypeEnum.Ropeway:
                    return GetResString(Text.MOT_ROPEWAY);
                case MoTTypeEnum.Trolleybus:
                    return GetResString(Text.MOT_TROLLEY_BUS);
                case MoTTypeEnum.RailReplacementService:
                    return GetResString(Text.MOT_RAIL_REPLACEMENT_SERVICE);
                case MoTTypeEnum.CustomBus:
                    return GetResString(Text.MOT_CUSTOM_BUS);
                case MoTTypeEnum.InterregionalBus:
                    return GetResString(Text.MOT_INTERREGIONAL_BUS);
                default:
                    return "";
            }
        }

        /// <inheritdoc />
        public string GetStationEventLocationName(EventSpecificLocation location)
        {
            string locationName = "";

            if (location != null && !string.IsNullOrWhiteSpace(location.Name))
            {
                char[] charName = location.Name.ToCharArray();

                // Example: Name "3" with Type Platform gives the platform text followed by " 3".
                // Name "Main Hall" is returned as is whatever its type, and a digit-first name
                // with UnknownOrAll gets no prefix.
                if (charName.Length > 0 && char.IsDigit(charName.First()) && location.Type != SpecificLocationTypeEnum.UnknownOrAll)
                {
                    string textForSpecificLocationType = GetTextForSpecificLocationType(location.Type);

                    locationName = $"{textForSpecificLocationType} {location.Name}";
                }
                else
                {
                    locationName = location.Name;
                }
            }

            return locationName;
        }

        /// <inheritdoc />
        public string GetTrackName(EventTime eventTime)
        {
            string trackName = "";

            if (eventTime != null)
            {
                // A null eventTime, or blank Track and TrackPlanned, gives an empty string.
                if (!string.IsNullOrWhiteSpace(eventTime.Track) || !string.IsNullOrWhiteSpace(eventTime.TrackPlanned))
                {
                    // The actual track wins over the planned track whenever it is set, so a
                    // changed track is shown here.
                    string trackNameValue = !string.IsNullOrWhiteSpace(eventTime.Track) ? eventTime.Track : eventTime.TrackPlanned;
                    char[] charName = trackNameValue.ToCharArray();

                    // The same digit rule applies as for stop names, but the prefix comes from
                    // TrackType. Example: Track blank, TrackPlanned "2" and TrackType Bay give the
                    // bay text followed by " 2".
                    if (charName.Length > 0 && char.IsDigit(charName.First()) && eventTime.TrackType != SpecificLocationTypeEnum.UnknownOrAll)
                    {
                        string textForSpecificLocationType = GetTextForSpecificLocationType(eventTime.TrackType);

                        trackName = $"{textForSpecificLocationType} {trackNameValue}";
                    }
                    else
                    {
                        trackName = trackNameValue;
                    }
                }
            }

            return trackName;
        }

        /// <inheritdoc />
        public string GetConnectionRequestDateTimeString(RequestParams param, string dateFormat = null)
        {
            // A null dateFormat falls back to a day.month.year pattern with no time. param is
            // dereferenced without a check, so it must not be null.
            string format = dateFormat ?? "dd.MM.yyyy";

            return $"{GetResString(Text.TRAVEL_DAY)} {param.RequestedTime.ToString(format)}";
        }

        /// <inheritdoc />
        public string GetConnectionRequestDateTimeStringWithdDay(ConnectionModel connectionModel, RequestParams param, bool withTime = true)
        {
            // The ddd part puts an abbreviated weekday name in front of the date, and withTime
            // false drops the hours and minutes.
            string format = withTime ? "ddd dd.MM.yyyy HH:mm" : "ddd dd.MM.yyyy";

            // If either argument is null, the result is an empty string instead of a label.
            if (connectionModel != null && param != null)
            {
                // Only Departure selects the departure label, and every other stop event type is
                // labelled as arrival. An arrival with no scheduled time still returns the label
                // followed by ": ".
                ITextResource timeTypeString = param.StopEventType == StopEventTypeEnum.Departure ? Text.ENQUIRY_DEPARTURE : Text.ENQUIRY_ARRIVAL;
                // The label and the time both follow the requested stop event type; the arrival is
                // the scheduled one, as ConnectionModel.ArrivalTime shows it.
                return GetResString(timeTypeString) + ": " + (param.StopEventType == StopEventTypeEnum.Departure ? connectionModel.GetDepartureTimeWithFormat(format) : connectionModel.ScheduledArrivalTime?.ToString(format) ?? "");
            }

            return "";
        }

        /// <summary>
        /// Get a Text for the specific location
        /// </summary>
        /// <param name="type">To get the text for. Can be platform, pier, bay or floor</param>
        /// <returns>The text for the given location type</returns>
        private string GetTextForSpecificLocationType(SpecificLocationTypeEnum type)
        {
            string typeText = "";

            // Only five location types have texts, and UnknownOrAll or any other value leaves
            // typeText empty.
            switch (type)
            {
                case SpecificLocationTypeEnum.Platform:
                    {
                        typeText = GetResString(Text.SPECIFIC_LOCATION_TYPE_PLATFORM);
                    }
                    break;
                case SpecificLocationTypeEnum.Bay:
                    {
                        typeText = GetResString(Text.SPECIFIC_LOCATION_TYPE_BAY);
                    }
                    break;
                case SpecificLocationTypeEnum.Floor:
                    {
                        typeText = GetResString(Text.SPECIFIC_LOCATION_TYPE_FLOOR);
                    }
                    break;
                case SpecificLocationTypeEnum.PlatformTram:
                    {
                        typeText = GetResString(Text.SPECIFIC_LOCATION_TYPE_PLATFORM_TRAM);
                    }
                    break;
                case SpecificLocationTypeEnum.Pier:
                    {
                        typeText = GetResString(Text.SPECIFIC_LOCATION_TYPE_PIER);
                    }
                    break;
            }

            return typeText;
        }

        /// <summary>
        /// All localized lookups in this class go through here, so the resource service is the only
        /// place that decides the wording.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

    }


}
