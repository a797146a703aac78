namespace Ralranor.App.Core.Logging
{
    /// <summary>
    /// Values rise as severity falls, and Level acts as the highest value still logged, so Level
    /// Info also logs warnings and Level Warning hides info messages.
    /// </summary>
    public enum LogLevel
    {
        Fatal = 0
       , Error = 1
       , Warning = 2
       , Info = 3
       , Verbose = 4
       , HyperVerbose = 5
       // Names the logging level switch of the about screen (007) offers; Off logs nothing.
       , All = HyperVerbose
       , Debug = Verbose
       , Warn = Warning
       , Off = -1
    }
}
