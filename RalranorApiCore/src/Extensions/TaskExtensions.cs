using System.Threading.Tasks;
using Ralranor.App.Core.Logging;

namespace Ralranor.Api.Core.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a task run on without awaiting it; a fault is logged (when a log is given) and
        /// observed, so it is not rethrown later.
        /// </summary>
        public static void DoNotWait(this Task task, IAppLog appLog = null)
        {
            task?.ContinueWith(t =>
            {
                var exception = t.Exception?.GetBaseException();
                if (exception != null)
                {
                    appLog?.Ex("Task not awaited failed", exception);
                }
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
