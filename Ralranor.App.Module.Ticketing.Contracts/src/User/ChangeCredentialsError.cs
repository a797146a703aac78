namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the password was changed.
    /// </summary>
    public enum ChangeCredentialsError
    {
        NoError = 0,

        PasswordRuleViolation = 1,

        PasswordTooShort = 2,

        PasswordTooLong = 3,

        OldPasswordInvalid = 4,

        OldorNewPasswordMissing = 5,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        EmptyPasswordNotAllowed = OldorNewPasswordMissing, NoMatchingCredentials = OldPasswordInvalid, NoMatchingEntry = 100
    }
}
