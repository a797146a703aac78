namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Block with text to display
    /// </summary>
    public interface IProductParameterWithText
    {
        /// <summary>
        /// The heading shown for the choice.
        /// </summary>
        string MainTitle { get; set; }
    }
}
