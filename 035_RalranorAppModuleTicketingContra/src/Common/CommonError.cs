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
    }
}
