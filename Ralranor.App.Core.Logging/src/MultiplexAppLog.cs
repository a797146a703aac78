/*
 * Fans each log call out to a fixed set of loggers, so one IAppLog can feed several sinks. Every
 * child applies its own Level when filtering. The multiplexer's Level is read only by callers such
 * as Log.Measure, which pass it on as the message level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Core.Logging
{
    public class MultiplexAppLog : IAppLog
    {
        /// <summary>
        /// Enumerated afresh on every call, so a lazy sequence is re-evaluated each time.
        /// </summary>
        private readonly IEnumerable<IAppLog> _loggers;
        private object _lock;

        public MultiplexAppLog(IEnumerable<IAppLog> loggers)
        {
            if (loggers == null) throw new ArgumentNullException("loggers");
            _lock = new object();
            _loggers = loggers;
        }

        /// <summary>
        /// These get-only properties are never assigned and return null; each child keeps its own
        /// names and formats.
        /// </summary>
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

        public string AdditionalErrorAndCrashLogInfo { get; set; }
        /// <summary>
        /// Defaults to Fatal (0) until set, so Log.Measure through this logger times at Fatal.
        /// </summary>
        public LogLevel Level { get; set; }

        public void Log(LogLevel level, GetLogText logTextFunc)
        {
            foreach (var logger in _loggers)
            {
                logger.Log(level, logTextFunc);
            }
        }

        public void Log(LogLevel level, String logText)
        {
            foreach (var logger in _loggers)
            {
                logger.Log(level, logText);
            }
        }
        
        public IDisposable MeasureUsingBlock(LogLevel level, GetLogText getLogText)
        {
            // ToList starts each child's timer now. Without it, the lazy Select would run again
            // inside Dispose and create new timers, and the ones started here would never be
            // stopped.
            var disposableThings = _loggers.Select(logger =>
            logger.MeasureUsingBlock(level, getLogText)).ToList();
            return new MultiplexMeasureUsing(disposableThings);
        }

        public void CrashReport(string crashReport)
        {
            // Only crash reports are serialized here; Log calls reach the children without this
            // lock.
            lock (_lock)
            {
                foreach (var logger in _loggers)
                {
                    logger.CrashReport(crashReport);
                }
            }
        }

        private class MultiplexMeasureUsing : IDisposable
        {
            private readonly IEnumerable<IDisposable> _disposableThings;
            public MultiplexMeasureUsing(IEnumerable<IDisposable> disposableThing)
            {
                _disposableThings = disposableThing ?? throw new ArgumentNullException("disposableThing");
            }

            public void Dispose()
            {
                foreach (var disposableThing in _disposableThings)
                {
                    disposableThing.Dispose();
                }
            }
        }
    }
}
