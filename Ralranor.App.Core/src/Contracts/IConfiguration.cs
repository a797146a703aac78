namespace Ralranor.App.Core.Contracts
{
    using System;

    /// <summary>
    /// Configuration of the app
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Gets the name of the app
        /// </summary>
        string AppName { get; }

        /// <summary>
        /// Gets the value of the given configuration item
        /// </summary>
        /// <param name="confDataItem">Configuration item.</param>
        T GetValue<T>(Enum confDataItem);
    }
}
