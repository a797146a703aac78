/*
 * Stands in for the core app in tests. GetService answers with an instance registered in Services,
 * else with the optional Provider's service, else with a Stub proxy for an interface. Each proxy
 * is created once per type and cached. Stub<T> hands back that cached Stub, so a test can program
 * a service it never registered.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.Tests
{
    /// <summary>
    /// The host's service lookup: the registered instances, else the provider's services, else one
    /// answering <see cref="Tests.Stub"/> per interface.
    /// </summary>
    public sealed class StubApp : ICoreApp
    {
        public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, object> _stubs = new Dictionary<Type, object>();
        public IServiceProvider Provider;
        /// <summary>
        /// No app context is offered, the app always reports itself initialized, and InitializeApp
        /// does nothing.
        /// </summary>
        public IAppContext Current => null;
        public IAppLog AppLog { get; } = new NullAppLog();
        public bool IsInitialized => true;
        public bool IsInitializingInProgress { get; set; }
        public bool IsDebug { get; set; }
        public TaskCompletionSource<bool> InitializationTcs { get; set; }
        public string SelectedShortcutTypeId { get; set; }
        public INotificationItem NotificationItem { get; set; }
        public string DeepLink { get; set; }
        public bool ReceivedRemoteNotification { get; set; }
        public T GetService<T>() => (T)GetService(typeof(T));
        public void InitializeApp(IAppContext app, IAppLog appLog) { }

        /// <summary>
        /// A null from the Provider falls through to the stub lookup.
        /// </summary>
        public object GetService(Type type) => Services.TryGetValue(type, out var service) ? service : Provider?.GetService(type) ?? Stub(type);

        public object Stub(Type type)
        {
            // Class types get no stub and nothing is cached for them, so the lookup answers null.
            if (!_stubs.TryGetValue(type, out var stub) && type.IsInterface)
                _stubs[type] = stub = typeof(DispatchProxy).GetMethod(nameof(DispatchProxy.Create), 2, Type.EmptyTypes)
                    .MakeGenericMethod(type, typeof(Tests.Stub)).Invoke(null, null);
            return stub;
        }

        /// <summary>
        /// Creates the proxy first if needed, and answers null for a class type.
        /// </summary>
        public Tests.Stub Stub<T>() => (Tests.Stub)Stub(typeof(T));
    }
}
