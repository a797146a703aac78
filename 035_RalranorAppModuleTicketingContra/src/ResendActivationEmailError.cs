namespace Ralranor.App.Module.Ticketing.Contracts
{
    /// <summary>
    /// Numeric values are part of the contract, so existing members keep their numbers and new ones
    /// take fresh values.
    /// </summary>
    public enum ResendActivationEmailError
    {
        NoError = 0,
        InvalidEmail = 1,
        ActivationFailed = 2
    }
}
