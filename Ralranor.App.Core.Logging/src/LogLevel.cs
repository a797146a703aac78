namespace Ralranor.App.Core.Logging
{
    /// <summary>
    /// Values rise as severity falls, and Level acts as the highest value still logged. Warning
    /// being above Info means Level Info hides warnings.
    /// </summary>
    public enum LogLevel
    {
        Fatal = 0
       , Error = 1
       , Info = 2
       , Warning = 3
       , Verbose = 4
       , HyperVerbose = 5
       // Names the logging level switch of the about screen (007) offers; Off logs nothing.
       , All = HyperVerbose
       , Debug = Verbose
       , Warn = Warning
       , Off = -1
    }
}
