/*
 * Numeric error codes, split into non-negative values from 0 to 17 and a negative range that
 * starts at -1000.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public enum CiboErrorCode
    {
        /// <summary>
        /// UnknownError is 0, so default(CiboErrorCode) and an uninitialized field both read as
        /// UnknownError.
        /// </summary>
        UnknownError = 0,
        InternalError = 1,
        MissingLocationPermission = 2,
        NoInternetConnection = 3,
        RequestTimeOut = 4,
        UserNotLoggedIn = 5,
        CouldNotGetCurrentPosition = 6,
        NoStopsNearby = 7,
        InvalidTrafficNetwork = 8,
        Unauthorized = 9,
        AccessTokenExpired = 10,
        LocationServicesDisabled = 11,
        DetectedMockLocation = 12,
        InvalidResponse = 13,
        NonMatchingProfileIdForActiveCheckIn = 14,
        RequestFailed = 15,
        ReducedAccuracyLocations = 16,
        StopNotMatchingCoordinate = 17,
        /// <summary>
        /// The negative range has gaps at -1018 to -1021, -1023, -1025 and -1029. Casting one of
        /// those numbers still succeeds, but it yields a value with no name whose ToString is the
        /// bare number.
        /// </summary>
        UserNotAutenticated = -1000,
        UserProfileNotAutenticated = -1001,
        NoAdultAvailableCode = -1002,
        ActiveCheckIn = -1003,
        ActiveCheckInWithoutConfirmation = -1004,
        CheckInAlreadyConfirmed = -1005,
        NoCheckInConfirmed = -1006,
        TripIdNotAvailable = -1007,
        TripNotAvailable = -1008,
        PointNotAvailable = -1009,
        TicketNotGenerated = -1010,
        PaymentNotPossible = -1011,
        TicketNotAvailable = -1012,
        TicketOrderNotAvailable = -1013,
        PriceCalculation = -1014,
        NoPaymentProviderAvailable = -1015,
        CheckOutAlreadyAvailable = -1016,
        NoActiveCheckIn = -1017,
        NoMyTicketsAvailable = -1022,
        NoOrderWindowAvailable = -1024,
        UserBlocked = -1026,
        NoPaymentProviderAvailableForUser = -1027,
        RegistrationIncomplete = -1028,
        UserDataOrganizationNameNotAvailable = -1030
    }

}
