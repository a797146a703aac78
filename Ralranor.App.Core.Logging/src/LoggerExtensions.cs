/*
 * Adds level-named shortcuts and formatting helpers to any IAppLog, so an implementation needs
 * only the two Log overloads and each helper picks the level. Exception and both StackTrace
 * helpers turn an exception chain or a call stack into text and pass it to Log, so the logger's
 * level filter still applies to them. The two-argument CrashReport writes straight to a file and
 * bypasses the logger entirely.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Ralranor.App.Core.Logging
{
    public static class LoggerExtensions
    {
        [DebuggerStepThrough]
        public static void Error(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.Error, logText);
        }

        [DebuggerStepThrough]
        public static void Error(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.Error, logTextFunc);
        }

        /// <summary>
        /// Message-first form of Exception below.
        /// </summary>
        [DebuggerStepThrough]
        public static void Ex(this IAppLog appLog, String message, Exception ex)
        {
            Exception(appLog, ex, message);
        }

        [DebuggerStepThrough]
        public static void Ex(this IAppLog appLog, Exception ex)
        {
            Exception(appLog, ex);
        }

        /// <summary>
        /// Builds a newline followed by up to five levels of the exception chain, then logs
        /// "{message} {chain}" at Error. A null message formats as empty, so the text then begins
        /// with a space.
        /// </summary>
        [DebuggerStepThrough]
        public static void Exception(this IAppLog appLog, Exception ex, String message = null)
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            PrettyPrintException(sb, ex);
            appLog.Log(LogLevel.Error, String.Format("{0} {1}", message, sb));
        }

        [DebuggerStepThrough]
        public static void Fatal(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.Fatal, logText);
        }

        [DebuggerStepThrough]
        public static void Fatal(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.Fatal, logTextFunc);
        }

        [DebuggerStepThrough]
        public static void HyperVerbose(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.HyperVerbose, logText);
        }

        [DebuggerStepThrough]
        public static void HyperVerbose(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.HyperVerbose, logTextFunc);
        }

        [DebuggerStepThrough]
        public static void Info(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.Info, logText);
        }

        [DebuggerStepThrough]
        public static void Info(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.Info, logTextFunc);
        }

        [DebuggerStepThrough]
        public static IDisposable Measure(this IAppLog appLog, GetLogText logTextFunc)
        {
            return appLog.MeasureUsingBlock(appLog.Level, logTextFunc);
        }

        [DebuggerStepThrough]
        public static void Verbose(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.Verbose, logText);
        }

        [DebuggerStepThrough]
        public static void Verbose(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.Verbose, logTextFunc);
        }

        [DebuggerStepThrough]
        public static void Warning(this IAppLog appLog, String logText)
        {
            appLog.Log(LogLevel.Warning, logText);
        }

        [DebuggerStepThrough]
        public static void Warning(this IAppLog appLog, GetLogText logTextFunc)
        {
            appLog.Log(LogLevel.Warning, logTextFunc);
        }

        /// <summary>
        /// Walks the current call stack from frame 2, skipping this method (frame 0) and its direct
        /// caller (frame 1), and stops before index maxIterations. For example, maxIterations 5
        /// lists frames 2, 3 and 4, and any value of 2 or less lists none. Only method names are
        /// written, one per line, after logText and a newline.
        /// </summary>
        public static void StackTrace(this IAppLog appLog, LogLevel level, string logText, int maxIterations)
        {
            var st = new StackTrace();
            var stackFrames = st.GetFrames();
            var builder = new StringBuilder();
            for (int i = 2; i < maxIterations && i < stackFrames.Length; i++)
            {
                builder.AppendLine("Method:" + stackFrames[i].GetMethod().Name);
            }

            appLog.Log(level, logText + "\n" + builder);
        }

        /// <summary>
        /// Uses the exception's own stack with file information requested, and includes every
        /// frame. Each frame yields "File: {file}Method:{name}" on one line and ", LineNumber: {n}"
        /// on the next.
        /// </summary>
        [DebuggerStepThrough]
        public static void StackTrace(this IAppLog appLog, LogLevel level, string logText, Exception x)
        {
            var st = new StackTrace(x, true);
            var stackFrames = st.GetFrames();
            var builder = new StringBuilder();
            {
                foreach (var stackFrame in stackFrames)
                {
                    builder.Append("File: " + stackFrame.GetFileName());
                    builder.AppendLine("Method:" + stackFrame.GetMethod()?.Name);
                    builder.AppendLine(", LineNumber: " + stackFrame.GetFileLineNumber());
                }
            }

            appLog.Log(level, logText + "\n" + builder);
        }

        /// <summary>
        /// Writes crashReport to fileName in the user's Documents folder, replacing any file of
        /// that name, without consulting Level. Only a call with both arguments reaches this, since
        /// a one-argument call binds to the instance method IAppLog.CrashReport.
        /// </summary>
        public static void CrashReport(this IAppLog appLog, string crashReport, string fileName)
        {
            var documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var filePath = System.IO.Path.Combine(documentsFolderPath, fileName);
            var sw = System.IO.File.CreateText(filePath);
            sw.Write(crashReport);
            sw.Close();
        }

        /// <summary>
        /// i is incremented inside the test, so the body numbers the outer exception Level:1 and
        /// each InnerException after it, up to Level:5. Deeper exceptions are left out, and a null
        /// ends the walk early.
        /// </summary>
        private static void PrettyPrintException(StringBuilder sb, Exception ex)
        {
            int i = 0;
            while (i++ < 5)
            {
                if (ex == null) break;
                sb.Append(string.Format("Level:{0} Exception Type: {1}", i, ex.GetType().Name));
                sb.AppendLine();
                sb.Append("Message: " + ex.Message);
                sb.AppendLine();
                ex = ex.InnerException;
            }
        }
    }
}
