namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Fixed texts the contracts name in attributes.
    /// </summary>
    public static class Constants
    {
        public const string NotImplemented = "Not implemented";
    }
}
