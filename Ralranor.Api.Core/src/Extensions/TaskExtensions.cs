using System.Threading;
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

        /// <summary>
        /// Awaits the task, but stops waiting with a TaskCanceledException as soon as the token is
        /// cancelled; the task itself runs on.
        /// </summary>
        public static async Task<T> WaitWithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var cancelled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                if (await Task.WhenAny(task, cancelled.Task) != task)
                {
                    throw new TaskCanceledException();
                }
            }

            return await task;
        }

        /// <summary>
        /// The same wait for a task without a result.
        /// </summary>
        public static async Task WaitWithCancellation(this Task task, CancellationToken cancellationToken)
        {
            var cancelled = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                if (await Task.WhenAny(task, cancelled.Task) != task)
                {
                    throw new TaskCanceledException();
                }
            }

            await task;
        }
    }
}
