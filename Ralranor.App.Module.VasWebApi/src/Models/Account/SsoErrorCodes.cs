namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Codes start at 300 and are matched by number. 998 and 999 are used for failures outside the
    /// listed cases.
    /// </summary>
    public enum SsoErrorCodes
    {
        AccountAlreadyExists = 300, //you will see this code if an account with this email address already exists
        UserNameOrPasswordWrong = 303, //you will see this code if the given account could not be found
        AccountInactive = 304, //you will see this code if the account found is still inactive. Perform the necessary steps to activate it first
        WebApiException = 998,
        UnknownError = 999,
        Enter2FaCode, FedAuthKeyCloak_DuplicateEmail, FedAuthKeyCloak_GeneralError, FedAuthKeyCloak_LockedUser, FedAuthKeyCloak_NoProvider, FedAuthKeyCloak_UserCreationFailed, InvalidInput, Set2FaMethod
    }
}
