/*
 * Reports whether latest-version lookup is supported and exposes the Plugin.LatestVersion
 * implementation.
 */
using Plugin.LatestVersion.Abstractions;

namespace Ralranor.App.Common.Services.Interfaces
{
    public interface ICrossLatestVersion
    {
        bool IsSupported { get; }

        ILatestVersion Current { get; }
    }
}
