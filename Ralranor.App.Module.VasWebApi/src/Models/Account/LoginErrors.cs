namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Codes are matched by number; Unknown is 0 and is also the default value.
    /// </summary>
    public enum LoginErrors
    {
        Unknown = 0,
        HeaderMissing = 1,
        PasswordMissing = 2,
        UserNameMissing = 3,
        InvalidLoginData = 4,
        AccountUnconfirmed = 5,
        AccountDeregistered = 6,
        AccountInactive = 7,
        AccountLocked = 8, EntityValidation, ExceptionOccurred, LoginFailed, MissingParameter, RefreshTokenExpired, TokenExpired,
        // Names the ticketing module's login (034) reads for codes above: no error is the default 0, and a
        // customer not enabled is an inactive account (as the app's LoginError has AccountInactive = CustomerNotEnabled).
        NoError = Unknown, CustomerNotEnabled = AccountInactive
    }
}
