namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the reset email was sent.
    /// </summary>
    public enum ForgotPasswordError
    {
        NoError = 0,
        EMailMissing = 1,
        EMailInvalid = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        EmptyMailNotAllowed = EMailMissing, NoMatchingEntry = 100,
        // Names the forgot-password screen (007) reads; aliases share the value of the member they name.
        None = NoError, EmailAddressWrong = NoMatchingEntry
    }
}
