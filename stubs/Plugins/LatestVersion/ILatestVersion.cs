// Stand-in for the Xamarin plug-in Plugin.LatestVersion: the ILatestVersion abstraction (see README "Stand-ins").
using System.Threading.Tasks;

namespace Plugin.LatestVersion.Abstractions
{
    /// <summary>
    /// The installed version and whether it is the store's newest.
    /// </summary>
    public interface ILatestVersion
    {
        string InstalledVersionNumber { get; }

        Task<bool> IsUsingLatestVersion();
    }
}
