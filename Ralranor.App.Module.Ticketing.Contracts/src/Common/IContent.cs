using System;
using Ralranor.App.Module.Ticketing.Contracts.Status;

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    //Used for ticketing resources. Legal and miscellaneous static informations that are not available in a specific language.
    public interface IContent
    {
        string Key { get; }

        string FileName { get; }

        string FileExtension { get; }

        string FolderName { get; }

        string SubPath { get; }

        DateTimeOffset? LastModified { get; }

        /// <summary>
        /// Raw file bytes; the content type is given by FileExtension, not by these bytes.
        /// </summary>
        byte[] Data { get; }

        /// <summary>
        /// Content is cached per backend system, so test and production copies are kept apart.
        /// </summary>
        BackgroundSystemType BackgroundSystemType { get; }
    }
}
