using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Device
{
    /// <summary>
    /// Compares the installed app version against the remote one obtained through the data service
    /// that was set.
    /// </summary>
    public interface IVersionChecker
    {
        /// <summary>
        /// gets the latest remote version and sets LastCheckResult property
        /// </summary>
        /// <returns>true if available change to some version(major,minor and build))</returns>
        Task<bool> VersionChangeAvailable();

        Task<bool> NewVersionAvailable();

        Task<bool> CriticalNewVersionAvailable();

        VersionCheckerResult LastCheckResult { get; }

        /// <summary>
        /// Supplies the source that the checks above use to fetch the newest version.
        /// </summary>
        void SetVersionDataService(IVersionDataService versionDataService);

    }

    public interface IVersionDataService
    {
        Task<VersionHistoryJsonList> GetNewestVersion();
    }

    public class VersionCheckerResult
    {
        public bool WarningNewVersionAvailable { get; set; }
        //wird eine Version oben angegeben (self serv terminal) muss Version unbedingt(muss!) installiert werden
        public bool MandatoryNewVersionAvailable { get; set; }
        public bool VersionIsUpToDate { get; set; }
    }
}
