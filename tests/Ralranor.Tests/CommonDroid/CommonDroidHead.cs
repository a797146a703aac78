using System;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.Droid.AppVersion;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;

namespace Ralranor.Tests.CommonDroid
{
    /// <summary>
    /// A head like the apps' own: a CommonAppDroid with the common presenter, whose providers are
    /// set as the heads set them, and the head's converters over its resources.
    /// </summary>
    public static class CommonDroidHead
    {
        private sealed class Configuration : CommonConfiguration
        {
            public override string AppName { get; protected set; } = "Test";
        }

        public sealed class Presenter : CommonAndroidPresenter
        {
            public Presenter(ICoreApp coreApp, IAppLog appLog) : base(coreApp, appLog)
            {
                Initialize();
                ListItemLayoutProvider = ProvideListItemLayout;
                LayoutProvider = ProvideLayout;
                ViewTypeLayoutProvider = ProvideViewTypeLayout;
            }

            public Type ViewTypeOf(IViewModel viewModel) => GetViewType(viewModel);
        }

        private sealed class App : CommonAppDroid
        {
            public App(Activity startContext, AndroidAppLifecycleService lifecycle) : base(startContext, lifecycle, lifecycle)
            {
                Context = startContext;
            }

            protected override IConfiguration CreateConfiguration() => new Configuration();

            // Xamarin.Essentials answers the app's version only on a device; the system info
            // answers as a stub here.
            protected override ISystemInfoHelper CreateSystemInfoHelper() => DispatchProxy.Create<ISystemInfoHelper, Stub>();

            // No screen is shown in these tests, so no activity hands work to the UI thread: the
            // tests' own thread is the UI thread.
            protected override IUIThreadInvoker CreateUIThreadInvoker() => new UIThread();

            protected override void AddPresenter(IServiceCollection services)
            {
                base.AddPresenter(services);
                services.AddSingleton<IAndroidPresenter, Presenter>();
            }

            protected override ITypeConverter CreateTypeConverter()
            {
                var typeConverter = base.CreateTypeConverter();
                typeConverter.AddPlatformTypeConverters(new BarcodeTypeConverter());
                typeConverter.AddPlatformTypeInterfaceConverters(
                    RessourcesTypeConverter.ProvidePlatformInterfaceConverters<Resource.Drawable, Resource.Color, Resource.Style>(CoreApp));
                return typeConverter;
            }
        }

        private static readonly Lazy<ICoreApp> LazyCoreApp = new Lazy<ICoreApp>(() =>
        {
            var coreApp = new CoreApp();
            coreApp.InitializeApp(new App(new Activity(), new AndroidAppLifecycleService(new NullAppLog())), new NullAppLog());
            return coreApp;
        });

        /// <summary>The app of these tests, made and initialised once.</summary>
        public static ICoreApp CoreApp => LazyCoreApp.Value;
    }

    public sealed class UIThread : IUIThreadInvoker
    {
        public bool IsUIThread => true;
        public void RunOnUIThreadAsync(Action action) => action();
        public void RunOnUIThreadBlocking(Action action) => action();
        public Task<TResult> RunOnUIThreadWithResult<TResult>(Func<TResult> func) => Task.FromResult(func());
        public Task<TResult> RunOnUIThreadWithResultAsync<TResult>(Func<Task<TResult>> func) => func();
    }

    /// <summary>The head's resources, in the designer's form.</summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int ICON_NAV_BACK = 2135293696;
        }

        public partial class Color
        {
            public const int TabContent = 2135293697;
        }

        public partial class Style
        {
            public const int font_regular = 2135293698;
        }
    }
}
