/*
 * Holds registrations keyed by type full name in four stores: context values, singletons,
 * synchronous factories and async factories. Resolve looks in context, then singletons, then
 * factories, and returns default when none match; ResolveAsync consults only the async factories.
 * A created instance that implements IDependencyResolver is handed the container.
 * RegistrationCompleted gives eagerly registered singletons the same call once registration is
 * done. Each registration and lookup runs under one shared lock.
 */
using Ralranor.App.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Utilities
{
    public class ThreadSafeIocContainer : IIocContainer
    {
        /// <summary>
        /// Resolve checks this store first, so a context value overrides a singleton or factory
        /// registered for the same type.
        /// </summary>
        private readonly Dictionary<string, object> _contextStorage;
        private readonly Dictionary<string, Func<object>> _factories;
        private readonly Dictionary<string, object> _singletonStorage;
        private readonly Dictionary<string, Func<Task<object>>> _asyncFactories;
        private readonly object _sync;

        public ThreadSafeIocContainer()
        {
            _sync = new object();
            _singletonStorage = new Dictionary<string, object>();
            _contextStorage = new Dictionary<string, object>();
            _factories = new Dictionary<string, Func<object>>();
            _asyncFactories = new Dictionary<string, Func<Task<object>>>();
        }

        public void RegisterFactory<T>(Func<T> factoryMethod, bool force = false)
        {
            lock (_sync)
            {
                // Keys come from T as written at the call site, so RegisterFactory<IFoo> is found
                // by Resolve<IFoo> but not by Resolve<Foo>.
                var typeName = typeof(T).FullName;
                // With force set, the existing entry is replaced instead of throwing.
                if (!force && _factories.ContainsKey(typeName))
                    throw new Exception("Duplicate factory registration forbidden (Type " + typeName + ")");
                _factories[typeName] = () => { return factoryMethod(); };
            }
        }

        public void RegisterAsyncFactory<T>(Func<Task<T>> asyncFactoryMethod, bool force = false)
        {
            lock (_sync)
            {
                var typeName = typeof(T).FullName;
                if (!force && _asyncFactories.ContainsKey(typeName))
                    throw new Exception("Duplicate asyncFactory registration forbidden (Type " + typeName + ")");
                // The wrapper widens Task<T> to Task<object>, so factories for every type fit one
                // dictionary.
                _asyncFactories[typeName] = async () =>
                {
                    return await asyncFactoryMethod();
                };
            }
        }

        public void RegisterSingleton<T>(T instance, bool force = false)
        {
            lock (_sync)
            {
                var typeName = typeof(T).FullName;
                if (!force && _singletonStorage.ContainsKey(typeName))
                    throw new Exception("Duplicate factory registration forbidden (Type " + typeName + ")");
                _singletonStorage[typeName] = instance;
            }
        }

        public void RegisterLazySingleton<T>(Func<T> factoryMethod, bool force = false)
        {
            lock (_sync)
            {
                var typeName = typeof(T).FullName;
                // Lazy singletons share _factories with plain factories, so one type cannot have
                // both without force.
                if (!force && _factories.ContainsKey(typeName))
                    throw new Exception("Duplicate factory registration forbidden (Type " + typeName + ")");
                _factories[typeName] = () =>
                {
                    // The first call creates and stores the instance. After that, Resolve finds it
                    // in _singletonStorage before it reaches this factory.
                    if (!_singletonStorage.ContainsKey(typeName))
                    {
                        var instance = factoryMethod();
                        _singletonStorage.Add(typeName, instance);

                        if (instance is IDependencyResolver instanceWithDependencies)
                            instanceWithDependencies.ResolveDependencies(this);
                    }

                    return (T)_singletonStorage[typeName];
                };
            }
        }

        /// <summary>
        /// There is no duplicate check, so a later value replaces the earlier one.
        /// </summary>
        public void RegisterContext<T>(T value)
        {
            lock (_sync)
            {
                var typeName = typeof(T).FullName;
                _contextStorage[typeName] = value;
            }
        }

        public T Resolve<T>()
        {
            // Monitor locks are reentrant, so a ResolveDependencies callback that resolves other
            // types on the same thread does not block.
            lock (_sync)
            {
                var typeName = typeof(T).FullName;

                if (_contextStorage.ContainsKey(typeName))
                    return (T)_contextStorage[typeName];
                if (_singletonStorage.ContainsKey(typeName))
                    return (T)_singletonStorage[typeName];
                if (_factories.ContainsKey(typeName))
                {
                    var instance = (T)_factories[typeName]?.Invoke();
                    if (instance is IDependencyResolver instanceWithDependencies)
                        instanceWithDependencies.ResolveDependencies(this);

                    return instance;
                }

                // An unregistered type yields default, which is null for reference types.
                return default;
            }
        }

        public async Task<T> ResolveAsync<T>()
        {
            Func<Task<object>> factory;
            // The lock is released before the await, because C# forbids await inside a lock block.
            // The factory therefore runs outside the lock.
            lock (_sync)
            {
                var typeName = typeof(T).FullName;

                // Types registered only through the synchronous methods return default here.
                if (!_asyncFactories.ContainsKey(typeName))
                    return default;

                factory = _asyncFactories[typeName];
            }

            var resultObj = await factory();
            var result = (T)resultObj;

            if (result is IDependencyResolver instanceWithDependencies)
                instanceWithDependencies.ResolveDependencies(this);

            return result;
        }

        public void RegistrationCompleted()
        {
            // The values are copied first because ResolveDependencies may create lazy singletons
            // that add to _singletonStorage. Adding to it during a loop over the live collection
            // would end the loop with an exception.
            var singletons = _singletonStorage.Values.ToArray();

            foreach (var singleton in singletons)
            {
                if (singleton is IDependencyResolver instanceWithDependencies)
                {
                    instanceWithDependencies.ResolveDependencies(this);
                }
            }
        }
    }
}
