/*
 * Wraps the static Plugin.LatestVersion CrossLatestVersion behind the app's ICrossLatestVersion
 * interface, passing IsSupported and Current straight through.
 */
using Plugin.LatestVersion.Abstractions;
using Ralranor.App.Common.Services.Interfaces;

namespace Ralranor.App.Common.Services
{
    public class CommonCrossLatestVersion : ICrossLatestVersion
    {
        public CommonCrossLatestVersion()
        {
        }

        public bool IsSupported => Plugin.LatestVersion.CrossLatestVersion.IsSupported;

        public ILatestVersion Current => Plugin.LatestVersion.CrossLatestVersion.Current;
    }
}
