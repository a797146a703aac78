namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Zero means the account was signed out.
    /// </summary>
    public enum SignOutError
    {
        NoError = 0,
        AccountNotFound = 1,
        InvalidData = 2,
    }
}
