/*
 * Login outcomes: Success is 0, the enum's default, and 1 to 7 name other results.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public enum LoginResult
    {
        Success = 0,
        NotLoggedIn = 1,
        Error = 2,
        CredentialError = 3,
        Unauthorized = 4,
        InactiveUser = 5,
        ServerError = 6,
        ConnectionError = 7
    }
}
