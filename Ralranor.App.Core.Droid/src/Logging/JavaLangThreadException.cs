/*
 * Serves as Java's default uncaught exception handler and sends the throwable to the app log: any
 * inner exception is logged with Ex first, then the throwable's full text goes out as a crash
 * report.
 */
using Android.Runtime;

using Ralranor.App.Core.Logging;

using System;

namespace Ralranor.App.Core.Droid.Logging
{
    public class JavaLangThreadException : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
    {
        private IAppLog _appLog;

        public JavaLangThreadException(IAppLog appLog)
        {
            _appLog = appLog;
        }

        public void UncaughtException(Java.Lang.Thread t, Java.Lang.Throwable e)
        {
            if (e != null)
            {
                if (e.InnerException != null)
                {
                    _appLog.Ex(e.InnerException);
                }

                _appLog.CrashReport(e.ToString());
            }
            else
            {
                _appLog.Error(() => $"################ JavaLangThreadExceptionUncaughtException {e}");
            }
        }
    }
}
