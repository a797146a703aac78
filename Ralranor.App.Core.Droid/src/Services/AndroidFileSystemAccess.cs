/*
 * Wraps System.IO.File for IFileSystemAccess. BasePath is only stored, and paths given to
 * ReadAllBytes and WriteAllBytes are used as they are, not joined to it.
 */
using System.IO;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidFileSystemAccess : IFileSystemAccess
    {
        public AndroidFileSystemAccess(string basePath)
        {
            BasePath = basePath;
        }

        public string BasePath { get; }
        public byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        public void WriteAllBytes(string path, byte[] content)
        {
            File.WriteAllBytes(path, content);
        }
    }
}
