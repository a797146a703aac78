/*
 * Implements IAppLog with no effect: both Log overloads and CrashReport discard their input, and
 * the text delegate is never invoked. Properties keep their defaults, so the name properties are
 * null and Level starts at Fatal.
 */
using System;
using System.Diagnostics;

namespace Ralranor.App.Core.Logging
{
    public class NullAppLog : IAppLog
    {
        public string LogsDateFormat
        {
            get;
        }

        public string ErrorLogsBaseFileName
        {
            get;
        }

        public string ErrorLogsBaseFolder
        {
            get;
        }

        public string CrashLogsBaseFileName
        {
            get;
        }

        public string CrashLogsBaseFolder
        {
            get;
        }

        public string AdditionalErrorAndCrashLogInfo
        {
            [DebuggerStepThrough]
            get;
            [DebuggerStepThrough]
            set;
        }

        /// <summary>
        /// Settable so callers can assign it, but nothing reads it.
        /// </summary>
        public LogLevel Level
        {
            [DebuggerStepThrough]
            get;
            [DebuggerStepThrough]
            set;
        }

        [DebuggerStepThrough]
        public void Log(LogLevel level, GetLogText logTextFunc)
        {
        }

        [DebuggerStepThrough]
        public void Log(LogLevel level, String logText)
        {
        }

        [DebuggerStepThrough]
        public void CrashReport(string crashReport)
        {
        }

        [DebuggerStepThrough]
        public IDisposable MeasureUsingBlock(LogLevel level, GetLogText getLogText)
        {
            // Returns a fresh do-nothing disposable rather than null, so callers' using blocks
            // still work.
            return new DisposableObject();
        }

        private class DisposableObject : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
