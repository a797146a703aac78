/*
 * Notification kinds, numbered 1 to 16 without gaps.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public enum CiboNotificationCode
    {
        /// <summary>
        /// Numbering starts at 1, so default(CiboNotificationCode) is 0, which matches no member,
        /// and Enum.IsDefined returns false for it.
        /// </summary>
        MaxTravelTimeExceeded = 1,
        MaxTravelTimeExceededWarning = 2,
        MaxTravelTimeExceededLastWarning = 3,
        LeftValidTrafficNetwork = 4,
        MissingLocationPermission = 5,
        DetectedMockLocation = 6,
        MaxStopStayDurationExceeded = 7,
        MaxStopStayDurationExceededWarning = 8,
        MaxStopStayDurationExceededLastWarning = 9,
        RemindToCheckOut = 10,
        ExitVehicleNoTransitStationBeOut = 11,
        ExitVehicleNoTransitStationSuggestion = 12,
        StoppedUsingPublicTransportBeOut = 13,
        StoppedUsingPublicTransportWarning = 14,
        StoppedUsingPublicTransportSuggestion = 15,
        CheckOutStarted = 16
    }

}
