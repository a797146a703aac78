/*
 * Defines the logger contract shared by the static Log facade, the extension methods and the null,
 * multiplexing and file-writing implementations. A caller picks a level for each message, and the
 * implementation decides from its own Level whether to write it. MeasureUsingBlock returns a
 * handle, and disposing that handle ends a timed section.
 */
using System;
using System.Diagnostics;

namespace Ralranor.App.Core.Logging
{
    public interface IAppLog
    {
        string LogsDateFormat
        {
            get;
        }
        string ErrorLogsBaseFileName
        {
            get;
        }

        string ErrorLogsBaseFolder
        {
            get;
        }

        string CrashLogsBaseFileName
        {
            get;
        }

        string CrashLogsBaseFolder
        {
            get;
        }

        string AdditionalErrorAndCrashLogInfo
        {
            [DebuggerStepThrough]
            get;
            [DebuggerStepThrough]
            set;
        }

        LogLevel Level
        {
            [DebuggerStepThrough]
            get;
            [DebuggerStepThrough]
            set;
        }

        /// <summary>
        /// The delegate overload lets an implementation invoke the text builder only when it will
        /// actually write the result.
        /// </summary>
        [DebuggerStepThrough]
        void Log(LogLevel level, GetLogText logTextFunc);
        
        [DebuggerStepThrough]
        void Log(LogLevel level, String logText);

        [DebuggerStepThrough]
        void CrashReport(string crashReport);

        [DebuggerStepThrough]
        IDisposable MeasureUsingBlock(LogLevel level, GetLogText getLogText);
    }
}
