namespace Ralranor.App.Core.Architecture
{
    using System;
    using System.Threading.Tasks;
	using Ralranor.App.Core.BaseTypes;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Definitions;
    using Ralranor.App.Core.Logging;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Main application context interface which  platform-dependent applications also must implement
    /// </summary>
    public interface IAppContext : IPlatformBindingDeclarationRetriever
    {
        /// <summary>
        /// Gets the service provider
        /// </summary>
        /// <value>The service provider.</value>
        IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Initialzes the specified appLog and coreApp.
        /// Note: This must be called after the platform dependet initialization. Here resources will be loaded.
        /// </summary>
        void Initialize(IAppLog appLog, ICoreApp coreApp);

        /// <summary>
        /// Should be executed after app context is created to perform all async initialization tasks
        /// </summary>
        Task Start();

        /// <summary>
        /// Gets the current <see cref="UserInterfaceStyle"/>
        /// </summary>
        /// <returns>The current one</returns>
        UserInterfaceStyle GetCurrentUserInterfaceStyle();

        IPresenter Presenter { get; }

        T Resolve<T>();

        string GetResString(ITextResource resEnum);
    }
}
