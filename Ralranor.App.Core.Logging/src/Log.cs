/*
 * Gives a static entry point that forwards every call to the logger held in AppLog, so code can
 * log without holding an IAppLog. Each level-named method fixes the level and passes the text or
 * delegate on. Exception and StackTrace resolve to the LoggerExtensions methods. AppLog must be
 * assigned before any call, because every member dereferences it.
 */
using System;
using System.Diagnostics;

namespace Ralranor.App.Core.Logging
{
    public static class Log 
    {
        /// <summary>
        /// While this is null, every method below throws NullReferenceException.
        /// </summary>
        public static IAppLog AppLog {get;set;}

        [DebuggerStepThrough]
        public static void Error(String logText) => AppLog.Log(LogLevel.Error, logText);

        [DebuggerStepThrough]
        public static void Error(GetLogText logTextFunc) => AppLog.Log(LogLevel.Error, logTextFunc);
        
       /// <summary>
       /// Takes the message first and swaps it behind the exception for Exception. Both forms log
       /// at Error.
       /// </summary>
       [DebuggerStepThrough]
        public static void Ex(String message, Exception ex) => Exception(ex, message);

        [DebuggerStepThrough]
        public static void Ex(Exception ex) => Exception(ex);

        [DebuggerStepThrough]
        public static void Exception(Exception ex, String message = null) => AppLog.Exception(ex, message);
        
        [DebuggerStepThrough]
        public static void Fatal(String logText) => AppLog.Log(LogLevel.Fatal, logText);
        
        [DebuggerStepThrough]
        public static void Fatal(GetLogText logTextFunc) => AppLog.Log(LogLevel.Fatal, logTextFunc);

        [DebuggerStepThrough]
        public static void HyperVerbose(String logText) => AppLog.Log(LogLevel.HyperVerbose, logText);
        
        [DebuggerStepThrough]
        public static void HyperVerbose(GetLogText logTextFunc) => AppLog.Log(LogLevel.HyperVerbose, logTextFunc);

        [DebuggerStepThrough]
        public static void Info(String logText) => AppLog.Log(LogLevel.Info, logText);

        [DebuggerStepThrough]
        public static void Info(GetLogText logTextFunc) => AppLog.Log(LogLevel.Info, logTextFunc);

        [DebuggerStepThrough]
        public static IDisposable Measure(GetLogText logTextFunc)
        {
            // Uses AppLog's own Level as the message level. With UniversalAppLog the check Level
            // >= level then compares the same value on both sides.
            return AppLog.MeasureUsingBlock(AppLog.Level, logTextFunc);
        }

        [DebuggerStepThrough]
        public static void Verbose(String logText) => AppLog.Log(LogLevel.Verbose, logText);
        
        [DebuggerStepThrough]
        public static void Verbose(GetLogText logTextFunc) => AppLog.Log(LogLevel.Verbose, logTextFunc);

        [DebuggerStepThrough]
        public static void Warning(String logText) => AppLog.Log(LogLevel.Warning, logText);

        [DebuggerStepThrough]
        public static void Warning(GetLogText logTextFunc) => AppLog.Log(LogLevel.Warning, logTextFunc);

        /// <summary>
        /// When called through here, frame 1 of the extension's walk is this forwarder. The listing
        /// therefore starts at the caller of Log.StackTrace.
        /// </summary>
        public static void StackTrace(LogLevel level, string logText, int maxIterations) => AppLog.StackTrace(level, logText, maxIterations);
    }
}
