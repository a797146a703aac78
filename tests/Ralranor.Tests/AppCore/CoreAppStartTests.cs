/*
 * Runs an app context through CoreApp initialization. Start fails before initialization.
 * InitializeApp registers the context, the services its factory overrides return and the core's
 * own services. Only after that does Start run the start command the context registered.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;
using Xunit;

namespace Ralranor.Tests.AppCore
{
    public class CoreAppStartTests
    {
        /// <summary>
        /// Counts its runs so the test can see that Start executed it exactly once.
        /// </summary>
        private class StartCommand : IAppStartCommand
        {
            public int Runs;
            public Task Execute(params object[] parameters) { Runs++; return Task.CompletedTask; }
        }

        private class App : AppContextBase
        {
            public readonly StartCommand Command = new StartCommand();
            public App() : base(null) { }
            public override string GetBindingDeclaration(object view) => null;
            public override UserInterfaceStyle GetCurrentUserInterfaceStyle() => default;
            /// <summary>
            /// This is the only service the context adds itself, and Start later finds this
            /// instance as the IAppStartCommand.
            /// </summary>
            protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog) => services.AddSingleton<IAppStartCommand>(Command);
            protected override IResourcesCacheService CreateResourcesCacheService(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, ISystemInfoHelper systemInfoHelper, IPlatformResourceService platformResourceService) => null;
            protected override void AddPresenter(IServiceCollection services) { }
            protected override IConfiguration CreateConfiguration() => null;
            protected override ITypeConverter CreateTypeConverter() => new TypeConverter(new NullAppLog());
            protected override IUIThreadInvoker CreateUIThreadInvoker() => null;
            protected override IKeyValueDatabase CreateKeyValueDatabase() => null;
            protected override ISystemInfoHelper CreateSystemInfoHelper() => null;
            protected override IPlatformResourceService CreateResourceService() => null;
        }

        [Fact]
        public async Task InitializeApp_RegistersTheServices_ThenStartRunsTheStartCommand()
        {
            var app = new App();
            // Before InitializeApp the context has no services, and Start throws exactly
            // Exception.
            await Assert.ThrowsAsync<Exception>(() => app.Start());

            var coreApp = new CoreApp();
            coreApp.InitializeApp(app, new NullAppLog());

            Assert.Same(app, coreApp.GetService<IAppContext>());
            // Resolved through the static CoreApp.Resolve, so the instance initialized above is
            // also reachable statically.
            Assert.NotNull(CoreApp.Resolve<ITypeConverter>());
            // Null because CreateKeyValueDatabase returns null.
            Assert.Null(coreApp.GetService<IKeyValueDatabase>());
            // No override here creates a binding manager, so the core registers one itself.
            Assert.NotNull(coreApp.GetService<IBindingManager>());

            await app.Start();
            Assert.Equal(1, app.Command.Runs);
        }
    }
}
