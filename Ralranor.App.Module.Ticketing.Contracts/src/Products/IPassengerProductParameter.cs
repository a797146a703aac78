namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Represents a product parameter containing the passenger name
    /// NOT a string parameter with a passenger name, but rather a config object for the Pcmp implementation
    /// </summary>
    public interface IPassengerProductParameter : IProductParameter
    {
        /// <summary>
        /// Name of the passenger the product is personalised for.
        /// </summary>
        string PassengerName { get; }
    }
}
