namespace Ralranor.App.Core.Services.AuthenticationServices
{
    /// <summary>
    /// Explicit values keep the numbers stable if codes are stored or compared as integers.
    /// </summary>
    public enum AccessControlCode
    {
        Success = 0,
        Cancelled = 1,
        Error = 2,
        NotAvailable = 3,
        NotSet = 4,
        NotUsed = 5,
        // Name the shared screens (007) use; alias of Success.
        Ok = Success

    }
}
