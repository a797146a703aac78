/*
 * Abstract startup base for an app: Initialize assembles a
 * Microsoft.Extensions.DependencyInjection container from the constructor arguments, fixed core
 * registrations and the objects returned by the subclass's abstract factory methods, then Start
 * runs whatever IAppStartCommand that container yields. The subclass supplies platform pieces
 * through the Create methods, AddPresenter and OnInitialize, all called from Initialize in a fixed
 * order before the provider is built. After Initialize, ServiceProvider is the shared source
 * behind Presenter, Resolve and GetResString. Calls must go constructor, Initialize, then Start.
 */
#region Using -----------------------------------------------------------------

using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.DataBinding.Bindings;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.WebView;
using System;
using System.Threading.Tasks;

#endregion

namespace Ralranor.App.Core.BaseClasses
{
    #region Private or Protected Members Declaration ------------------------------------

    /// <summary>
    /// Serves both as the IAppContext and, through the abstract GetBindingDeclaration, as the
    /// IPlatformBindingDeclarationRetriever; Initialize registers this same instance under both
    /// interfaces.
    /// </summary>
    public abstract class AppContextBase : IAppContext, IPlatformBindingDeclarationRetriever
    {
        #region Properties Declaration --------------------------------------

        public ICoreApp CoreApp { get; private set; }

        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Resolved from the provider on each read, so it reflects whichever IPresenter
        /// AddPresenter or OnInitialize registered; like Resolve, it only works once Initialize has
        /// set ServiceProvider.
        /// </summary>
        public IPresenter Presenter => this.ServiceProvider.GetService<IPresenter>();

        /// <summary>
        /// Uses GetService, so a type with no registration gives default(T), such as null, rather
        /// than an exception.
        /// </summary>
        public T Resolve<T>() => this.ServiceProvider.GetService<T>();

        protected IViewLifecycleService ViewLifeCycleService { get; private set; } // Let it be null to offer the option to provide an own controller
        protected IAppLifecycleService AppLifeCycleService { get; private set; } // Let it be null to offer the option to provide an own controller
        protected IUIThreadInvoker UIThreadInvoker { get; private set; } // Let it be null to offer the option to provide an own controller
        protected IResourcesCacheService ResourcesCacheService { get; private set; } // Let it be null to offer the option to provide an own controller
        protected IConfiguration Configuration { get; private set; }
        protected ITypeConverter TypeConverter { get; private set; } // Let it be null to offer the platform to provide one that is needed 
        protected IKeyValueDatabase KeyValueDatabase { get; private set; }
        protected ISystemInfoHelper SystemInfoHelper { get; private set; } // Let it be null to offer the platform to provide one that is needed 
        protected IPlatformResourceService ResourceService { get; private set; } // Let it be null to offer the platform to provide one that is needed 
        #endregion

        #region Fields Declaration --------------------------------------

        /// <summary>
        /// Set only as the last step of Initialize, after the provider is built, so an exception
        /// anywhere in Initialize leaves Start refusing to run.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Constructors and Destructors Declaration ------------------

        /// <summary>
        /// Only the lifecycle services arrive through the constructor; every other platform service
        /// is created later inside Initialize.
        /// </summary>
        protected AppContextBase(IAppLifecycleService appLifecycleService, IViewLifecycleService viewLifecycleService = null)
        {
            AppLifeCycleService = appLifecycleService;
            this.ViewLifeCycleService = viewLifecycleService;
        }
        #endregion
        #region Methods Declaration --------------------------------------

        public async Task Start()
        {
            if (!_isInitialized)
            {
                throw new Exception("Application has not been initialized.");
            }

            await OnStart();
        }

        public virtual async Task OnStart()
        {
            // An IAppStartCommand must be registered, typically in OnInitialize; without one
            // GetService returns null and the Execute call fails with a NullReferenceException.
            IAppStartCommand startCommand = this.ServiceProvider.GetService<IAppStartCommand>();
            await startCommand.Execute();
        }

        public void Initialize(IAppLog appLog, ICoreApp coreApp)
        {
            CoreApp = coreApp;
            IServiceCollection services = new ServiceCollection();
            services.AddSingleton<IAppContext>(this);
            services.AddSingleton<ICoreApp>(coreApp);
            services.AddSingleton<IAppLog>(appLog);
            services.AddSingleton<IPlatformBindingDeclarationRetriever>(this);

            if (AppLifeCycleService != null)
            {
                services.AddSingleton<IAppLifecycleService>(AppLifeCycleService);
            }

            if (ViewLifeCycleService != null)
            {
                services.AddSingleton<IViewLifecycleService>(ViewLifeCycleService);
            }

           

            AddPresenter(services);

            // The factories run in this order because CreateResourcesCacheService receives the
            // key-value database, system info helper and resource service created just before it;
            // each result is also kept in a protected property for subclass use.
            UIThreadInvoker = this.CreateUIThreadInvoker();
            Configuration = this.CreateConfiguration();
            TypeConverter = this.CreateTypeConverter();
            KeyValueDatabase = this.CreateKeyValueDatabase();
            SystemInfoHelper = this.CreateSystemInfoHelper();
            ResourceService = this.CreateResourceService();
            ResourcesCacheService = this.CreateResourcesCacheService(coreApp, KeyValueDatabase, SystemInfoHelper, ResourceService);

            // Because of these checks, a factory returning null leaves its interface with no
            // registration unless OnInitialize adds one, and resolving it then yields null.
            if (UIThreadInvoker != null)
            {
                services.AddSingleton<IUIThreadInvoker>(UIThreadInvoker);
            }

            if (Configuration != null)
            {
                services.AddSingleton<IConfiguration>(Configuration);
            }

            if (TypeConverter != null)
            {
                services.AddSingleton<ITypeConverter>(TypeConverter);
            }

            if (KeyValueDatabase != null)
            {
                services.AddSingleton<IKeyValueDatabase>(KeyValueDatabase);
            }

            if (SystemInfoHelper != null)
            {
                services.AddSingleton<ISystemInfoHelper>(SystemInfoHelper);
            }

            if (ResourceService != null)
            {
                services.AddSingleton<IPlatformResourceService>(ResourceService);
            }

            if (ResourcesCacheService != null)
            {
                services.AddSingleton<IResourcesCacheService>(ResourcesCacheService);
            }

            // Default binding and web view registrations come before OnInitialize; when a service
            // is registered twice this container's GetService returns the last registration, so
            // OnInitialize can replace any of them.
            this.CreateDataBinding(services);

            this.CreateCoreBindings(services);

            this.OnInitialize(coreApp, services, appLog);

            // The provider is built from the collection as it stands at this point; anything added
            // to the collection afterwards is not seen.
            ServiceProvider = services.BuildServiceProvider();

            this._isInitialized = true;
        }

        public abstract string GetBindingDeclaration(object view);
        public abstract UserInterfaceStyle GetCurrentUserInterfaceStyle();

        protected abstract void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog);
        protected abstract IResourcesCacheService CreateResourcesCacheService(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, ISystemInfoHelper systemInfoHelper, IPlatformResourceService platformResourceService);
        protected abstract void AddPresenter(IServiceCollection services);
        protected abstract IConfiguration CreateConfiguration();
        protected abstract ITypeConverter CreateTypeConverter();
        protected abstract IUIThreadInvoker CreateUIThreadInvoker();
        protected abstract IKeyValueDatabase CreateKeyValueDatabase();
        protected abstract ISystemInfoHelper CreateSystemInfoHelper();
        protected abstract IPlatformResourceService CreateResourceService();

        /// <summary>
        /// Registered as transient, so each resolve of IWebViewTaskViewModel builds a new
        /// WebViewTaskViewModel.
        /// </summary>
        protected virtual void CreateCoreBindings(IServiceCollection services)
        {
           services.AddTransient<IWebViewTaskViewModel, WebViewTaskViewModel>();
        }

        /// <summary>
        /// The binding types are transient so every resolve yields a fresh binding, while the
        /// single BindingFactory is shared for the provider's lifetime.
        /// </summary>
        protected virtual void CreateDataBinding(IServiceCollection services)
        {
            services.AddTransient<NWayBinding>();
            services.AddTransient<CommandBinding>();
            services.AddTransient<DataSourceBinding>();


            services.AddSingleton<IBindingFactory, BindingFactory>();

            services.AddTransient<ICommonBindingManager, CommonBindingManager>(); // Highly non reusable stuffs
            services.AddTransient<IBindingManager, BindingManager>(); // Highly non reusable stuffs
        }

        /// <summary>
        /// Resolves IResourcesCacheService on every call and forwards the lookup; it requires
        /// Initialize to have run and a cache service to be registered.
        /// </summary>
        public string GetResString(ITextResource resEnum)
        {
            return this.ServiceProvider.GetService<IResourcesCacheService>().GetResString(resEnum);
        }
        #endregion
    }

    #endregion
}
