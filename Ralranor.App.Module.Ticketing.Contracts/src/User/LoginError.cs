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
        AccountLocked, TokenExpired, UnknownError,
        // Names the ticketing module's login (034) returns; aliases share the value of the member they name.
        InvalidCredentials = WrongCredentials, LoginFailed = WrongCredentials, CustomerNotEnabled = Inactive,
        // Names the login screen (007) reads; aliases share the value of the member they name.
        None = NoError, WrongUserOrPassword = InvalidCredentials, AccountInactive = CustomerNotEnabled, ForbiddenInsufficientPermissions = UnAuthorized,
        ForbiddenUserHasWrongPlatform = 100,
        // Names the brand's login screens (005) read; aliases share the value of the member they name.
        NO_ERROR = NoError, WRONG_CREDENTIALS = InvalidCredentials, WrongNameOrPassword = InvalidCredentials, ACCOUNT_INACTIVE = CustomerNotEnabled,
        ERROR_IBIS_ACCESS = Backend, ERROR_UNKNOWN_IDENTIFIER = UnknownError, ERROR_SYSTEM_MAINTENANCE = 101,
        // Names the Dordalio login screen (038) reads; aliases share the value of the member they name.
        Unknown = UnknownError, LoginNotPossible = Backend, NotOnline = 102
    }
}
