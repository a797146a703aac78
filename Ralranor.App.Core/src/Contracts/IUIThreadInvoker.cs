/*
 * Contract for running delegates on the UI thread: without waiting, blocking, or awaited with a
 * result from a plain or async function.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IUIThreadInvoker
    {
        /// <summary>
        /// Lets a caller check whether it already runs on the UI thread.
        /// </summary>
        bool IsUIThread { get; }
        void RunOnUIThreadAsync(Action action);
        void RunOnUIThreadBlocking(Action action);
        Task<TResult> RunOnUIThreadWithResult<TResult>(Func<TResult> func);
        Task<TResult> RunOnUIThreadWithResultAsync<TResult>(Func<Task<TResult>> func);
    }
}
