// Stand-in for the Xamarin plug-in Plugin.LatestVersion: CrossLatestVersion and its implementation (no app store here; see README "Stand-ins").
using System;
using System.Reflection;
using System.Threading.Tasks;
using Plugin.LatestVersion.Abstractions;

namespace Plugin.LatestVersion
{
    /// <summary>
    /// The plug-in's entry point: Current is the platform's implementation.
    /// </summary>
    public static class CrossLatestVersion
    {
        public static bool IsSupported => Current != null;

        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    /// <summary>
    /// Keeps the installed version (the running program's by default) and the store's version as
    /// the host sets them; the store's version is unknown until it is set.
    /// </summary>
    public class LatestVersionImplementation : ILatestVersion
    {
        public string InstalledVersionNumber { get; set; } = Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

        public string LatestVersionNumber { get; set; }

        /// <summary>
        /// Compares the store's version with the installed one, as the plug-in does; without a
        /// store's version it fails as the plug-in does when the store cannot be reached.
        /// </summary>
        public Task<bool> IsUsingLatestVersion()
        {
            if (LatestVersionNumber == null)
            {
                throw new InvalidOperationException("No app store version is known.");
            }

            return Task.FromResult(Version.Parse(LatestVersionNumber).CompareTo(Version.Parse(InstalledVersionNumber)) <= 0);
        }
    }
}
