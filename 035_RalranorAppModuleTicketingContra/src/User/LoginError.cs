namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the login succeeded.
    /// </summary>
    public enum LoginError
    {
        NoError = 0,

        WrongCredentials = 1,

        EmailNotConfirmed = 2,

        Backend = 3,

        /// <summary>
        /// Deregistered and Inactive accounts cannot log in.
        /// </summary>
        Deregistered = 4,

        Inactive = 5,

        UnAuthorized = 6,
        AccountLocked, CustomerNotEnabled, InvalidCredentials, LoginFailed, TokenExpired, UnknownError,
        // Names the login screen (007) reads; aliases share the value of the member they name.
        None = NoError, WrongUserOrPassword = InvalidCredentials, AccountInactive = CustomerNotEnabled, ForbiddenInsufficientPermissions = UnAuthorized,
        ForbiddenUserHasWrongPlatform = 100
    }
}
