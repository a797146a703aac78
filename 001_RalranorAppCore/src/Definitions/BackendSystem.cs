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
        Prod,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        MockedData = DevLocal, LiveIntern = Dev, LiveExtern = Test, LiveNew = Prod
    }

    public enum PayPalPspType
    {
        Braintree,
        LogPay,
        None
    }
}
