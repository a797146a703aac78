namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Transport and session failures shared by all calls; a specific error enum carries
    /// call-specific causes alongside it.
    /// </summary>
    public enum CommonError
    {
        NoError = 0,
        NoConnectivity = 1,
        ServerNotAvailable = 2,
        Timeout = 3,
        LicenseViolation = 4,
        AuthenticationFailure = 5,
        NoSession = 6,
        StaleCache = 7,
        MissingParameter = 8,
        CriticalFailure = 9,
        Unknown = 10,
        InternalServerError = 11,
        /// <summary>
        /// Reported when a conditional request finds the cached copy still current, so it is not a
        /// failure of the data.
        /// </summary>
        NotModified = 12,
        NotFound = 13,
        // Names the ticketing service (034 TicketingService/) uses; the no-error names share NoError's value.
        None = NoError, NONE = NoError, Success = NoError,
        AccessDenied = 100, ApiConnectionError, AuthenticationError, CredentialsError, DeviceCommunicationError, FailedOperation, GeneralError, GenericFailure,
        GenericPaymentProviderInvalidStatus, InvalidData, LogPayExceptionOccured, LoginRequired, MissingIdentifier, NetworkFailure, NoAccountAvailableError,
        NoAuthentication, NoConnection, NoConnectionAvailable, NoConnectivityError, NoConnectivityToApiError, NoInternet, NoInternetConnection, NoServerError,
        NoUserAuth, NotAuthenticated, NotAuthorized, Null, ObjectNotExisting, OperationFailed, OtherError, PayMethodCreditNotAvailable, RequestFailure,
        ServerConnectionError, ServerError, ServiceNotAvaliable, ServiceUnavailable, SystemHalt, Undefined, UnexpectedError, UnknownError, Unspecified, VasRestApiAuthInvalid,
        Connection, ConnectionError, Error, Resultless, StillUnknown, UserAccess, NOT_MODIFIED = NotModified, TimeOut = Timeout, TimeoutError = Timeout,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        NoCredentials = NoSession,
        // Names the shared screens (007) use.
        NoConnectionError = NoConnectivity, TimeoutException = Timeout, RequestTimeout = Timeout, ConnectionRefusedError = ServerNotAvailable, ServerInternalError = InternalServerError, ContentFileNotFound = NotFound,
        // Names the brand's login strategy and screens (005) use; aliases share the value of the member they name.
        ConnectionTimeout = Timeout, BackendNotAvailable = ServerNotAvailable, ApiNotAvailable = ServerNotAvailable, BackendError = ServerError,
        InvalidResponse = InvalidData, ParsingError = InvalidData, ERROR_JSON_INCONSISTENCY = InvalidData, ERROR_WEBAPI = ConnectionError,
        ERROR_INTERNET = NoInternetConnection, NetworkError = NoInternetConnection, TransmissionError = ConnectionError,
        // Names the Dordalio brand (038) uses; aliases share the value of the member they name.
        Server = ServerError, NoResponseFromServer = Timeout
    }
}
