namespace Ralranor.App.Core.Definitions
{
    /// <summary>
    /// The names are compared as identifiers, so renaming a value affects every switch over it.
    /// </summary>
    public enum BackendSystem
    {
        DevLocal,
        Dev,
        Test,
        Prod
    }

    public enum PayPalPspType
    {
        Braintree,
        LogPay
    }
}
