namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Instatiate the current used platform
    /// </summary>
    public interface IPlatformService
    {
        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <returns>The platform.</returns>
        Platform GetPlatform();
    }
}
