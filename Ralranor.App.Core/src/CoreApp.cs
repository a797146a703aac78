/*
 * Keeps the application context and log for the running app, and looks up services through the
 * context's ServiceProvider. InitializeApp stores both, records this object as the static
 * instance, then hands control to the context's Initialize. After that, GetService and the static
 * Resolve read from that provider. The other properties are plain state that callers set and read.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core
{
    public class CoreApp : ICoreApp
    {
        private static CoreApp _instance;

        /// <summary>
        /// Resolves from the most recently initialized app; default(T) before InitializeApp.
        /// </summary>
        public static T Resolve<T>() => _instance != null ? _instance.GetService<T>() : default(T);

        public TaskCompletionSource<bool> InitializationTcs { get; set; } = new TaskCompletionSource<bool>();

        public IAppContext Current { get; private set; }
        public IAppLog AppLog { get; private set; }
        /// <summary>
        /// This becomes true as soon as InitializeApp assigns Current, even while app.Initialize is
        /// still running.
        /// </summary>
        public bool IsInitialized => Current != null;
        public bool IsInitializingInProgress { get; set; }
        public bool IsDebug { get; set; }
        public string SelectedShortcutTypeId { get; set; }
        public INotificationItem NotificationItem { get; set; }
        public string DeepLink { get; set; }
        public bool ReceivedRemoteNotification { get; set; }

        public void InitializeApp(IAppContext app, IAppLog appLog)
        {
            Current = app;
            AppLog = appLog;
            // Current and the static instance are set before Initialize runs, so code inside it
            // already sees IsInitialized as true and can reach this object through Resolve.
            _instance = this;
            app.Initialize(appLog, this);
        }

        public T GetService<T>()
        {
            var serviceProvider = Current?.ServiceProvider;
            return serviceProvider != null
                ? serviceProvider.GetService<T>()
                : default(T);
        }

        /// <summary>
        /// When there is no context or provider, this returns null.
        /// </summary>
        public object GetService(Type type)
        {
            return Current
                ?.ServiceProvider
                ?.GetService(type);
        }
    }
}
