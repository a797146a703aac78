namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the reset email was sent.
    /// </summary>
    public enum ForgotPasswordError
    {
        NoError = 0,
        EMailMissing = 1,
        EMailInvalid = 2
    }
}
