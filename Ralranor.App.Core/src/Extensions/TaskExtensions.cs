using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Core.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// The result of whichever task completes first; a TimeoutException when none completes
        /// within the given milliseconds.
        /// </summary>
        public static async Task<T> TimeoutAfter<T>(this IEnumerable<Task<T>> tasks, int millisecondsTimeout)
        {
            var list = tasks.ToList();
            var timeout = Task.Delay(millisecondsTimeout);
            var first = await Task.WhenAny(list.Cast<Task>().Append(timeout));
            if (first == timeout)
            {
                throw new TimeoutException();
            }

            return await (Task<T>)first;
        }

        /// <summary>
        /// Awaits the task, but stops waiting with a TaskCanceledException after the given
        /// milliseconds.
        /// </summary>
        public static async Task<T> WaitAndCancelIfLongerThan<T>(this Task<T> task, int millisecondsTimeout)
        {
            using (var cancellation = new CancellationTokenSource(millisecondsTimeout))
            {
                return await task.WaitWithCancellation(cancellation.Token);
            }
        }

        /// <summary>
        /// Calls every handler of the event; the task completes when all their tasks have.
        /// </summary>
        public static Task InvokeAsync<TArgs>(this Func<object, TArgs, Task> handler, object sender, TArgs args)
        {
            return Task.WhenAll(handler.GetInvocationList().Cast<Func<object, TArgs, Task>>().Select(h => h(sender, args)));
        }
    }
}
