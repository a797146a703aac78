namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Zero is an error, not success, unlike the other error enums.
    /// </summary>
    public enum PrepaidError
    {
        InvalidPayMethodStrategy=0,
    }
}
