namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Selects which log sources GetLogs and GetTextFilePath cover.
    /// </summary>
    public enum LogsType
    {
        All,
        Errors,
        Crashes,
        // Name the log service (011) merges both sources by; alias of All (a value of its own left All unhandled).
        Both = All,
        // Name the app (007) uses; alias of Crashes.
        Crash = Crashes,
        // Name the Dordalio settings screen (038) uses; alias of All.
        General = All
    }
}
