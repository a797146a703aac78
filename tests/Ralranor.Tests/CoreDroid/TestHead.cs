/*
 * Provides the test head. Launching TestMainActivity creates a TestApp, whose container holds one
 * AndroidPresenter that serves as both IAndroidPresenter and IPresenter, with TestViewModel mapped
 * to the test screen layout. The container also holds a start command that presents a new
 * TestViewModel titled "Tickets" as the main view. Start launches the activity only when no
 * initialized app exists and then awaits initialization, so every caller shares one app. Views
 * read their binding declarations from their tags, and the tests look up the layout's views by the
 * resource ids below.
 */
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;

namespace Ralranor.Tests.CoreDroid
{
    /// <summary>
    /// A head like the apps' own: its launcher activity starts an app whose start command shows
    /// a TestViewModel in the generic activity, with the test screen layout.
    /// </summary>
    public class TestMainActivity : CoreMainActivity
    {
        public TestMainActivity() : base("TEST", false) { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // CompleteOnCreate runs only after the base OnCreate has finished.
            base.OnCreate(savedInstanceState);
            CompleteOnCreate();
        }

        /// <summary>
        /// startContext is not passed on; TestApp takes only the two lifecycle services.
        /// </summary>
        protected override IAndroidApp CreateApp(Activity startContext, IAppLifecycleService lifeCycleService, IViewLifecycleService viewLifecycleService)
            => new TestApp(lifeCycleService, viewLifecycleService);

        public static async Task<ICoreApp> Start()
        {
            // CoreApp may still be null here, and the null-conditional check treats that as not
            // initialized.
            if (CoreApp?.IsInitialized != true)
            {
                // The launch must have set CoreApp by the time StartActivity returns, because the
                // await below reads it without a null check.
                new Activity().StartActivity(new Android.Content.Intent(null, typeof(TestMainActivity)));
            }

            // For an app that is already initialized this task is already complete, so later
            // callers return at once.
            await CoreApp.InitializationTcs.Task;
            return CoreApp;
        }
    }

    public class TestViewModel : ViewModel
    {
        public TestViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // TrySetResult lets the command run more than once without throwing; after the first
            // run, Saved stays true.
            SaveCommand = new AsyncCommand(() => { Saved.TrySetResult(true); return Task.CompletedTask; });
        }

        public TaskCompletionSource<bool> Saved { get; } = new TaskCompletionSource<bool>();

        public ICommand SaveCommand { get; }
    }

    public class TestApp : AppContextBase, IAndroidApp
    {
        public TestApp(IAppLifecycleService lifecycle, IViewLifecycleService viewLifecycle) : base(lifecycle, viewLifecycle) { }

        public Activity Context { get; set; }
        public int ThemeResourceId => 0;

        /// <summary>
        /// A view without a Tag, or an object that is not a View, yields null.
        /// </summary>
        public override string GetBindingDeclaration(object view) => (view as View)?.Tag?.ToString();
        public override UserInterfaceStyle GetCurrentUserInterfaceStyle() => default;

        protected override void AddPresenter(IServiceCollection services)
        {
            // Built once per container, and the layout association is added before the presenter
            // is handed out.
            services.AddSingleton<IAndroidPresenter>(provider =>
            {
                var presenter = new AndroidPresenter(provider.GetService<ICoreApp>(), provider.GetService<IAppLog>());
                presenter.AddModelToGenericViewAssociation<TestViewModel>(Resource.Layout.core_droid_test_screen);
                return presenter;
            });
            // Resolves to the same instance, so associations added through either interface apply
            // to both.
            services.AddSingleton<IPresenter>(provider => provider.GetService<IAndroidPresenter>());
        }

        protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog)
            => services.AddSingleton<IAppStartCommand>(new StartCommand(coreApp));

        protected override ITypeConverter CreateTypeConverter() => new TypeConverter(new NullAppLog());
        protected override IUIThreadInvoker CreateUIThreadInvoker() => new AndroidUIThreadInvoker(CoreApp, Context);
        /// <summary>
        /// These return null, so this head has no resources cache, configuration, key-value
        /// database, system info helper or resource service.
        /// </summary>
        protected override IResourcesCacheService CreateResourcesCacheService(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, ISystemInfoHelper systemInfoHelper, IPlatformResourceService platformResourceService) => null;
        protected override IConfiguration CreateConfiguration() => null;
        protected override IKeyValueDatabase CreateKeyValueDatabase() => null;
        protected override ISystemInfoHelper CreateSystemInfoHelper() => null;
        protected override IPlatformResourceService CreateResourceService() => null;

        private class StartCommand : IAppStartCommand
        {
            private readonly ICoreApp _coreApp;
            public StartCommand(ICoreApp coreApp) { _coreApp = coreApp; }

            /// <summary>
            /// Each run presents a fresh view model, so running the command again puts a new first
            /// screen on top with its title reset to "Tickets".
            /// </summary>
            public Task Execute(params object[] parameters) =>
                _coreApp.GetService<IPresenter>().PresentMainViewAsync(new TestViewModel(_coreApp) { Title = "Tickets" });
        }
    }

    /// <summary>The test head's resources, in the designer's form.</summary>
    public partial class Resource
    {
        public partial class Id
        {
            /// <summary>
            /// The tests pass these values to FindViewById for the title and save views.
            /// </summary>
            public const int title = 2135359232;
            public const int save = 2135359233;
        }

        public partial class Layout
        {
            /// <summary>
            /// The layout id that the presenter associates with TestViewModel.
            /// </summary>
            public const int core_droid_test_screen = 2135424768;
        }
    }
}
