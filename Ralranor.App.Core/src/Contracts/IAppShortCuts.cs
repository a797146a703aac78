namespace Ralranor.App.Core.Contracts
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for application Shortcut provider
    /// </summary>
    public interface IAppShortCutsProvider
    {
        /// <summary>
        /// Returns all possible service items as list
        /// </summary>
        /// <returns>The items as list</returns>
        List<IShortCutSingleItem> GetShortCutItems();
    }

    /// <summary>
    /// Interface for application shortcuts
    /// </summary>
    public interface IAppShortCuts
    {
        /// <summary>
        /// Returns all service items as list
        /// </summary>
        /// <returns>The items as list</returns>
        List<IShortCutSingleItem> Items { get; }

        /// <summary>
        /// Adds the shortcuts to the app
        /// </summary>
        /// <param name="items">Items.</param>
        void AddShortCuts(List<IShortCutSingleItem> items);

        /// <summary>
        /// Removes the shortcuts from the app
        /// </summary>
        void RemoveShortCuts();
    }
}
