namespace Ralranor.App.Core.Contracts
{
    using System.IO;

    /// <summary>
    /// Interface for Filesystem access
    /// </summary>
    public interface IFileSystemAccess
    {
        /// <summary>
        /// Gets the current used base path.
        /// </summary>
        /// <value>The base path.</value>
        string BasePath { get; }

        /// <summary>
        /// Writes all the bytes.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <param name="content">Content.</param>
        void WriteAllBytes(string path, byte[] content);

        /// <summary>
        /// Reads all the bytes.
        /// </summary>
        /// <param name="path">Path.</param>
        byte[] ReadAllBytes(string path);
    }
}
