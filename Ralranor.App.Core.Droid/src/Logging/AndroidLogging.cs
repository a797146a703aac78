/*
 * Sets up one app log that writes its text through Android's error-level log and routes unhandled
 * .NET, task and Java exceptions into it. Only the first Initialize call builds the log and
 * subscribes the handlers; later calls update Tag and return the same log. Each handler logs what
 * it receives. Only the first exception seen across all handlers, kept in _lastException, is also
 * sent as a crash report. The handlers use _appLog, so they are attached only after it exists.
 */
using Android.Runtime;
using Android.Util;
using Ralranor.App.Core.Logging;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Droid.Logging
{
    public class AndroidLogging
    {
        private IAppLog _appLog;
        private Exception _lastException;

        public string Tag { get; private set; }

        public IAppLog Initialize(string tag, LogLevel logLevel)
        {
            Tag = tag;

            if (_appLog != null)
            {
                return _appLog;
            }

            // The writer captures the tag passed on this first call, so a later change to Tag does
            // not alter the tag on written lines.
            _appLog = new UniversalAppLog(logLevel, text =>
            {
                Android.Util.Log.Error(tag, text);
            });

            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentUnhandledExceptionRaiser;
            // Assigning replaces whatever default Java handler was set before, and the new one
            // does not pass exceptions on to it.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new JavaLangThreadException(_appLog);

            _appLog.Info(() => "\n\n\n");
            _appLog.Info(() => "#################################################################");
            _appLog.Info(() => "# App Start " + DateTime.Now.ToLongTimeString() + " ");
            _appLog.Info(() => "#################################################################");

            return _appLog;
        }

        private void AndroidEnvironmentUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            //The Exception that was thrown that triggered this event.
            if (e.Exception != null)
            {
                _appLog.Error(() => "############### AndroidEnvironment.UnhandledExceptionRaiser: \n" + e.Exception);

                //The Handled property allows you to prevent your application 
                //from terminating. If you set Handled to true your application will continue running
                //as if the exception had never occurred.
                e.Handled = true;

                // Later exceptions are still logged above but produce no further crash report.
                if (_lastException == null)
                {
                    _lastException = e.Exception;
                    _appLog.CrashReport(e.Exception.ToString());
                }
            }
            else
            {
                _appLog.Error(() => "AndroidEnvironmentUnhandledExceptionRaiser");
            }
        }


        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception ex)
            {
                _appLog.Ex(ex);

                if (_lastException == null)
                {
                    _lastException = ex;
                    _appLog.CrashReport(ex.ToString());
                }
            }
            else
            {
                _appLog.Error(() => "################ CurrentDomainUnhandledException");
            }
        }

        private void TaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // This event's Exception is an AggregateException, so the match holds whenever it is
            // not null, and its ToString puts the inner exceptions into the report.
            if (e.Exception is Exception ex)
            {
                _appLog.Ex(ex);

                if (_lastException == null)
                {
                    _lastException = ex;
                    _appLog.CrashReport(ex.ToString());
                }
            }
            else
            {
                _appLog.Error(() => "################ TaskSchedulerUnobservedTaskException");
            }
        }


    }
}
