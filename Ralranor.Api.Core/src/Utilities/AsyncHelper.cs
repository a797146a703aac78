using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.Api.Core.Utilities
{
    /// <summary>
    /// Runs asynchronous work off the calling thread.
    /// </summary>
    public static class AsyncHelper
    {
        /// <summary>
        /// Runs the function on the thread pool and hands back its task, so the caller's thread
        /// (the UI thread) is not held up by the work before the function's first await. Pool
        /// threads keep their own priority, so the priority is a wish the pool does not take up.
        /// </summary>
        public static Task<T> RunFuncAsync<T>(Func<Task<T>> func, ThreadPriority priority = ThreadPriority.Normal)
        {
            return Task.Run(func);
        }

        /// <summary>
        /// Runs the function on the thread pool and blocks the calling thread until it has ended;
        /// an exception of the function is thrown here.
        /// </summary>
        public static void RunSync(Func<Task> func)
        {
            Task.Run(func).GetAwaiter().GetResult();
        }
    }
}
