/*
 * Dependency container contract. Types are registered as context values, sync or async factories,
 * lazy singletons or ready instances, and are then fetched with Resolve or ResolveAsync. Every
 * form except RegisterContext takes a force flag, which defaults to false.
 */
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IIocContainer
    {
        void RegisterContext<T>(T value);

        void RegisterFactory<T>(Func<T> factoryMethod, bool force = false);

        void RegisterAsyncFactory<T>(Func<Task<T>> asyncFactoryMethod, bool force = false);

        void RegisterLazySingleton<T>(Func<T> factoryMethod, bool force = false);

        void RegisterSingleton<T>(T instance, bool force = false);

        T Resolve<T>();

        Task<T> ResolveAsync<T>();

        void RegistrationCompleted();
    }
}
