/*
 * Filters messages by Level and writes each one that passes both to an optional delegate and to a
 * per-day text file under the Documents folder. Crash reports go to a separate per-day file in
 * their own folder. A nested timer logs elapsed milliseconds back through the same filter when it
 * is disposed. One lock per instance serializes all file appends from this logger, including crash
 * reports.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ralranor.App.Core.Logging
{
    /// <summary>
    /// The base logging framework that performs some common logging scenarios.
    /// Simple and efficient logging system.
    /// </summary>
    public class UniversalAppLog : IAppLog
    {
        //Base file names
        private readonly string _logsDateFormat;
        /// <summary>
        /// The constructor fixes these folder and prefix values, so files land in
        /// Documents/ErrorLogs and Documents/CrashLogs.
        /// </summary>
        private readonly string _errorLogsBaseFileName;
        private readonly string _errorLogsBaseFolder;
        private readonly string _crashLogsBaseFileName;
        private readonly string _crashLogsBaseFolder;

        /// <summary>
        /// Guards both the error-file and crash-file appends, so concurrent calls on one instance
        /// do not interleave writes. Separate instances do not share this lock.
        /// </summary>
        private object _lock;
        private string _addConstInfo;
        private LogLevel _logLevel;

        /// <summary>
        /// Stays null with the level-only constructor, so output then goes only to the file. The ?.
        /// calls in Log allow that, and subclasses can also set it.
        /// </summary>
        protected Action<string> LogAction { get; set; }

        public UniversalAppLog(LogLevel level)
        {
            _lock = new object();
            Level = level;
            _errorLogsBaseFolder = "ErrorLogs";
            _errorLogsBaseFileName = "ErrorLog_";
            _crashLogsBaseFolder = "CrashLogs";
            _crashLogsBaseFileName = "CrashLog_";
            // After the prefix, the file name holds day, month and four-digit year, giving one
            // file per day.
            _logsDateFormat = "ddMMyyyy";
        }
        /// <summary>
        /// Initializes a new instance of the logger with an Action to perform when writing.
        /// </summary>
        /// <param name="level">The initial logging level.</param>
        /// <param name="logAction">An Action specifying where to put the logging info.</param>
        public UniversalAppLog(LogLevel level, Action<String> logAction) : this(level)
        {
            LogAction = logAction ?? throw new ArgumentNullException("logAction");
        }

        public string LogsDateFormat
        {
            [DebuggerStepThrough]
            get { return _logsDateFormat; }
        }
        public string ErrorLogsBaseFileName
        {
            [DebuggerStepThrough]
            get { return _errorLogsBaseFileName; }
        }

        public string ErrorLogsBaseFolder
        {
            [DebuggerStepThrough]
            get { return _errorLogsBaseFolder; }
        }

        public string CrashLogsBaseFileName
        {
            [DebuggerStepThrough]
            get { return _crashLogsBaseFileName; }
        }

        public string CrashLogsBaseFolder
        {
            [DebuggerStepThrough]
            get { return _crashLogsBaseFolder; }
        }

        /// <summary>
        /// An additional string that can be added to the error or crashlog i.e. device info. 
        /// </summary>
        public string AdditionalErrorAndCrashLogInfo
        {
            [DebuggerStepThrough]
            get { return _addConstInfo; }
            [DebuggerStepThrough]
            set { _addConstInfo = value; }
        }

        /// <summary>
        /// The logging level of the IAppLog.
        /// </summary>
        public LogLevel Level
        {
            [DebuggerStepThrough]
            get { return _logLevel; }
            [DebuggerStepThrough]
            set { _logLevel = value; }
        }

        [DebuggerStepThrough]
        public void Log(LogLevel level, GetLogText logTextFunc)
        {
            // Lower enum values are more severe, so a message passes when its value is at or below
            // Level, e.g. Level Info lets Fatal, Error, Warning and Info through.
            if (Level >= level)
            {
                // The delegate runs only after the level check passes, so filtered-out messages
                // cost no text building. A null delegate or a null result logs nothing.
                var logText = logTextFunc?.Invoke();
                if (logText != null)
                {
                    LogAction?.Invoke(logText);
                    // Every message that passes the filter is appended to the error file, not only
                    // Error and Fatal ones.
                    AddToErrorContainer(logText);
                }
            }
        }

        [DebuggerStepThrough]
        public void Log(LogLevel level, string logText)
        {
            // Same filter as the delegate overload; null text is skipped.
            if (Level >= level && logText != null)
            {
                LogAction?.Invoke(logText);
                AddToErrorContainer(logText);
            }
        }

        private void AddToErrorContainer(string error)
        {
            // Whitespace-only text still reaches LogAction in Log but is not written to the file.
            if (!string.IsNullOrWhiteSpace(error))
            {
                lock (_lock)
                {
                    var documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    var errorLogPath = Path.Combine(documentsFolderPath, ErrorLogsBaseFolder);

                    // Creates the folder on first use. This step and the path lookup sit outside
                    // the try, so only a failing append is caught below.
                    if (!Directory.Exists(errorLogPath))
                    {
                        Directory.CreateDirectory(errorLogPath);
                    }

                    var date = DateTime.Now;
                    var fileName = Path.Combine(errorLogPath, ErrorLogsBaseFileName + date.ToString(LogsDateFormat) + ".txt");
                    try
                    {
                        // Each line is "HH:mm", then AdditionalErrorAndCrashLogInfo, then " -> "
                        // and the text. For example, "14:07 -> disk full" when the extra info is
                        // null, since concatenation treats null as empty.
                        File.AppendAllText(fileName,
                             date.ToString("HH:mm") + AdditionalErrorAndCrashLogInfo + " -> " + error + Environment.NewLine);
                    }
                    catch (Exception e)
                    {
                        // A failed append is printed to the console and swallowed, so the caller
                        // is not interrupted by the write failing.
                        var st = new StackTrace(e, true);
                        var msg = e.ToString();
                        Console.WriteLine("An unhandled ErrorLog exception occured: " + msg);
                        Console.WriteLine("StackStrace:****************************************************************\n" + st);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores Level and writes under the same lock as the error file, into the CrashLogs
        /// folder with the CrashLog_ prefix plus the date format. Each line uses the same time and
        /// extra-info prefix as error entries.
        /// </summary>
        [DebuggerStepThrough]
        public void CrashReport(string crashReport)
        {
            lock (_lock)
            {
                var documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var crashLogPath = Path.Combine(documentsFolderPath, CrashLogsBaseFolder);

                if (!Directory.Exists(crashLogPath))
                {
                    Directory.CreateDirectory(crashLogPath);
                }

                var date = DateTime.Now;
                var fileName = Path.Combine(crashLogPath, CrashLogsBaseFileName + date.ToString(LogsDateFormat) + ".txt");
                try
                {
                    File.AppendAllText(fileName, date.ToString("HH:mm") + AdditionalErrorAndCrashLogInfo + " -> " + crashReport + Environment.NewLine);
                }
                catch (Exception e)
                {
                    var st = new StackTrace(e, true);
                    var msg = e.ToString();
                    Console.WriteLine("An unhandled CrashReport Error exception occured: " + msg);
                    Console.WriteLine("StackStrace:****************************************************************\n" + st);
                }
            }
        }

        [DebuggerStepThrough]
        public IDisposable MeasureUsingBlock(LogLevel level, GetLogText getLogText)
        {
            // Timing starts here. The caller must dispose the returned object, usually with using,
            // to stop the clock and log the result.
            return TimeLogger.MeasureUsingBlock(this, level, getLogText);
        }

        /// <summary>
        /// The private constructor plus static factory keep creation inside this class; each
        /// instance measures one span.
        /// </summary>
        private class TimeLogger : IDisposable
        {
            private readonly IAppLog _appLog;
            private readonly GetLogText _getLogText;

            private readonly LogLevel _level;

            private readonly Stopwatch _stopwatch;

            private TimeLogger(IAppLog appLog, LogLevel level, GetLogText getLogText)
            {
                _appLog = appLog;
                _level = level;
                _getLogText = getLogText;
                _stopwatch = new Stopwatch();
                _stopwatch.Start();
            }

            [DebuggerStepThrough]
            public void Dispose()
            {
                _stopwatch.Stop();
                // With a null delegate the time is measured but nothing is logged. The message
                // goes through IAppLog.Log, so level filtering happens only at disposal.
                if (_getLogText != null)
                {
                    // The delegate's text is used as a format string with the elapsed milliseconds
                    // as {0}, e.g. "took {0} ms". The value comes from Stopwatch.Elapsed, so it
                    // holds for any Stopwatch.Frequency.
                    _appLog.Log(_level, String.Format(_getLogText(), _stopwatch.Elapsed.TotalMilliseconds));
                }
            }

            [DebuggerStepThrough]
            public static TimeLogger MeasureUsingBlock(IAppLog appLog, LogLevel level, GetLogText getLogText)
            {
                return new TimeLogger(appLog, level, getLogText);
            }
        }
    }
}
