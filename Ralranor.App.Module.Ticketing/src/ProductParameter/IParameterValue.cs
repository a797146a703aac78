namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Interface for the values of a product parameter
    /// </summary>
    public interface IParameterValue
    {
        /// <summary>
        /// The text the screen shows for this value.
        /// </summary>
        string SelectedItemAsString { get; set; }

        /// <summary>
        /// UserSelection should be set to true, if the user made a choice
        /// </summary>
        bool UserSelection { get; set; }
    }
}
