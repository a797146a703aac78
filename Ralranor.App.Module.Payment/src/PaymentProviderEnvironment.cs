namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Chooses which provider environment to use.
    /// </summary>
    public enum PaymentProviderEnvironment
    {
        /// <summary>
        /// Use the Test-Environment.
        /// </summary>
        Test,

        /// <summary>
        /// Use the Production-Environment.
        /// </summary>
        Production
    }
}
