namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Selectable item
    /// </summary>
    public interface ISelectableItem<T>
    {
        /// <summary>
        /// Gets or sets the indicator image
        /// </summary>
        T IndicatorImage { get; set; }

        /// <summary>
        /// Gets or sets whether the item is selected
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets the id
        /// </summary>
        string Id { get; }
    }
}
