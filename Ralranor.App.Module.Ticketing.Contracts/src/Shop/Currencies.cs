namespace Ralranor.App.Module.Ticketing.Contracts.Shop
{
    /// <summary>
    /// Zero is the default when the currency is unknown.
    /// </summary>
    public enum Currencies
    {
        Unknown = 0,
        Eur = 1,
        Stripes = 2  /* Not an official currency code */
    }
}
