namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Provides the screen dimensions
    /// </summary>
    public interface IScreenDimensionProvider
    {
        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>The height.</value>
        int Height { get; }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>The width.</value>
        int Width { get; }
    }
}
