namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Zero means the customer was deleted; other values give the reason it was not.
    /// </summary>
    public enum DeleteCustomerError
    {
        NoError = 0,
        InvalidEmail = 1,
        UnKnownError = 2,
    }
}
