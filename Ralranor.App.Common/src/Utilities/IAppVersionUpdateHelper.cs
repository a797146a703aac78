/*
 * Checks the app version, compares a current version string against a minimum, and returns the app
 * store URL.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities
{
    public interface IAppVersionUpdateHelper
    {
        Task CheckVersion();
        bool CompareVersion(string currentVersion, string minimumVersion);
        string GetAppStoreUrlFromCurrentApp();
    }
}
