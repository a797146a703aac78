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
        MockedData = DevLocal, LiveIntern = Dev, LiveExtern = Test, LiveNew = Prod,
        // Names the Dordalio brand's Cibo backend switch (038) uses; aliases share the value of the member they name.
        Production = Prod, Local = DevLocal
    }

    public enum PayPalPspType
    {
        Braintree,
        LogPay,
        None,
        // The brand (005) takes PayPal through Braintree.
        NorraviaPsp = Braintree,
        // The Dordalio Braintree settings (038): the PayPal PSP is taken from the master data.
        Masterdata = 3
    }
}
