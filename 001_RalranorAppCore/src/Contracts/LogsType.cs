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
        Both,
        // Name the app (007) uses; alias of Crashes.
        Crash = Crashes
    }
}
