/*
 * Contract for reading, pruning and mailing app logs, which LogsType splits into errors and
 * crashes. GetLogs reports whether any logs exist and where their folders are. GetTextFilePath
 * returns file paths with their text for both kinds. SendLogsViaMail reports success as a bool.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface ILogsService
    {
        /// <summary>
        /// additionalText is optional and defaults to null.
        /// </summary>
        Task<bool> SendLogsViaMail(string[] recipients, string additionalText = null);

        ErrorLogsResult GetLogs(LogsType type);

        void DeleteOldLogs();

        ErrorLogsTextResult GetTextFilePath(LogsType type);
    }

    public class ErrorLogsResult
    {
        public bool HasLogs { get; set; }

        public string LogsFolder { get; set; }

        public string CrashesFolder { get; set; }
    }

    public class ErrorLogsTextResult
    {
        public string LogsFilePath { get; set; }

        public string CrashesFilePath { get; set; }

        public string LogText { get; set; }

        public string CrashesText { get; set; }
    }
}
