namespace Ralranor.App.Core.Contracts
{
    using Definitions;

    /// <summary>
    /// Platform service to load localized resource files
    /// </summary>
    public interface IPlatformResourceService
    {
        /// <summary>
        /// Gets the content.
        /// </summary>
        /// <returns>The content.</returns>
        /// <param name="fileName">File name.</param>
        /// <param name="fileExtension">File extension.</param>
        /// <param name="folderName">Folder name.</param>
        /// <param name="subPath">Sub path.</param>
        byte[] GetContent(string fileName, string fileExtension, string folderName, string subPath = null);
    }
}
