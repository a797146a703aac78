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
        AccountLocked, CustomerNotEnabled, EntityValidation, ExceptionOccurred, LoginFailed, MissingParameter, NoError, RefreshTokenExpired, TokenExpired
    }
}
