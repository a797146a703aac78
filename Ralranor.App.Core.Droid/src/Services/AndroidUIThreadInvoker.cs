/*
 * Runs delegates on the Android UI thread by posting them through an activity's RunOnUiThread. The
 * constructor blocks until a probe has run on the UI thread of the given activity, storing that
 * thread's managed id so IsUIThread can compare against it later. The run methods use the activity
 * of the top presented view from the presenter service. The blocking variant waits on an
 * AutoResetEvent, the result variants complete a TaskCompletionSource, and the fire-and-forget
 * variant only queues the action.
 */
using Android.App;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.BaseTypes;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidUIThreadInvoker : Core.Contracts.IUIThreadInvoker
    {
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Managed id of the UI thread, set once by the constructor; int.MaxValue marks that the
        /// probe has not run.
        /// </summary>
        int _uiThreadId;

        public AndroidUIThreadInvoker(ICoreApp coreApp, Activity initializationContext)
        {
            _coreApp = coreApp;
            if(initializationContext == null)
                throw new ArgumentNullException(nameof(initializationContext));
            _uiThreadId = int.MaxValue;
            // Blocks until the probe lambda has executed on the UI thread, so the id is recorded
            // before the constructor returns.
            Initialization(initializationContext, () => { _uiThreadId = Thread.CurrentThread.ManagedThreadId; });
            if (_uiThreadId == int.MaxValue)
                throw new Exception("Initialization failed");
        }

        public void RunOnUIThreadBlocking(Action action)
        {
            var activity = _coreApp.GetService<IPresenter>().TopPresentation.PlatformView as Activity;
            // With no activity the action is not run and the call returns at once.
            if (activity != null)
            {
                using (AutoResetEvent semphore = new AutoResetEvent(initialState: false))
                {
                    activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            action();
                        }
                        finally
                        {
                            // Set is reached even if the action throws, so WaitOne returns.
                            semphore.Set();
                        }
                    });

                    // Blocks the caller until the posted action finishes. An exception from the
                    // action is raised on the UI thread, not here.
                    semphore.WaitOne();
                }
            }
        }

        public Task<TResult> RunOnUIThreadWithResult<TResult>(Func<TResult> func)
        {
            TaskCompletionSource<TResult> tcs = new TaskCompletionSource<TResult>();
            var activity = _coreApp.GetService<IPresenter>().TopPresentation.PlatformView as Activity;
            // With no activity or a null func, the task is returned already completed with
            // default(TResult), for example 0 for int or null for a reference type.
            if (activity != null && func != null)
            {
                activity.RunOnUiThread(() =>
                {
                    try
                    {
                        var result = func();
                        tcs.TrySetResult(result);
                    }
                    catch (Exception e)
                    {
                        // Exceptions from func reach the awaiting caller as the task's fault
                        // instead of being thrown on the UI thread.
                        tcs.TrySetException(e);
                    }
                });
            }
            else
            {
                tcs.TrySetResult(default(TResult));
            }

            return tcs.Task;
        }

        public Task<TResult> RunOnUIThreadWithResultAsync<TResult>(Func<Task<TResult>> func)
        {
            TaskCompletionSource<TResult> tcs = new TaskCompletionSource<TResult>();
            var activity = _coreApp.GetService<IPresenter>().TopPresentation.PlatformView as Activity;
            if (activity != null && func != null)
            {
                // The async lambda is posted as a plain action, so the returned task, not
                // RunOnUiThread, tracks when the awaited func finishes.
                activity.RunOnUiThread(async () =>
                {
                    try
                    {
                        var result = await func();
                        tcs.TrySetResult(result);
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                });
            }
            else
            {
                // Same immediate default completion as the synchronous variant when there is no
                // activity or func is null.
                tcs.TrySetResult(default(TResult));
            }
            return tcs.Task;
        }

        public bool IsUIThread => Thread.CurrentThread.ManagedThreadId == _uiThreadId;

        /// <summary>
        /// Fire-and-forget: the action is queued and nothing is returned or awaited. While no view
        /// is presented (a main view being replaced) it goes through the app's activity; with no
        /// activity it is dropped.
        /// </summary>
        public void RunOnUIThreadAsync(Action action)
        {
            // The app's context is used whenever the top presentation is missing or its view is
            // not an Activity.
            var activity = _coreApp.GetService<IPresenter>().TopPresentation?.PlatformView as Activity ?? (_coreApp.Current as Contracts.IAndroidApp)?.Context;
            if (activity != null)
            {
                activity.RunOnUiThread(action);
            }
        }

        private void Initialization(Activity initializationContext, Action action)
        {
            if (action != null)
            {
                using (AutoResetEvent semphore = new AutoResetEvent(initialState: false))
                {
                    initializationContext.RunOnUiThread(() =>
                    {
                        action();

                        semphore.Set();
                    });

                    // Returns only after the posted action has run and signalled the event.
                    semphore.WaitOne();
                }
            }
        }
    }
}
