/*
 * Sign-on error codes; explicit values fix each member's integer for casts and comparisons.
 */
namespace Ralranor.App.Norravia.NorraviaSingleSignOn
{
    public enum NorraviaSSOErrorCodes
    {
        AccountAlreadyExists = 300,
        UserNameOrPasswordWrong = 303,
        AccountInactive = 304,
        WebApiException = 998,
        UnknownError = 999
    }
}
