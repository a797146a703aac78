/*
 * Android base for the app: it supplies the Android versions of the services and helpers that the
 * shared CommonApp asks for, and registers the Android platform services in dependency injection.
 * The activity passed in at construction is kept as StartContext and is used to build the UI
 * thread invoker and to create the SQLite cache database. OnInitialize sets process-wide HTTP
 * connection settings, opens that database, registers it and the platform services, and then hands
 * everything to CommonInitialization. The class also acts as the list adapter factory, picking the
 * adapter type from the kind of view it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Droid.Services.AppShortcuts;
using Ralranor.App.Core.Droid.Services.ExternalBrowser;
using Ralranor.App.Core.Droid.Services.Fingerprint;
using Ralranor.App.Core.Droid.Services.Location;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing;
using Activity = Android.App.Activity;

namespace Ralranor.App.Common.Droid.AppVersion
{
    public abstract class CommonAppDroid : CommonApp, IAndroidApp, IListAdapterFactory
    {
        protected Activity StartContext { get; }
        protected object Preserve { get; }


        protected CommonAppDroid(
                Activity startContext
            ,   IAppLifecycleService lifeCycleService
            ,   IViewLifecycleService viewLifeCycleService)
            : base(lifeCycleService, viewLifeCycleService)
        {
            StartContext = startContext;
            // The result of AndroidTypePreserver.Preserve for this app and the start activity is
            // held in Preserve for as long as the app object lives.
            Preserve = AndroidTypePreserver.Preserve(this, StartContext);
        }


        /// <summary>
        /// Settable and separate from StartContext; nothing in this class assigns it.
        /// </summary>
        public Activity Context { get; set; }

        /// <summary>
        /// Returns 0 unless a subclass overrides it.
        /// </summary>
        public virtual int ThemeResourceId { get; }


        public Task<IListAdapter> CreateAdapterAsync(
                    object view
                , IDataSource dataSource
                , INotifyPropertyChanged viewModel)
        {
            // The adapter is built on the UI thread, and the returned task completes with it.
            return UIThreadInvoker.RunOnUIThreadWithResult<IListAdapter>(() =>
            {
                // A RecyclerView gets a recycler adapter; any other view gets an array adapter.
                if (view is AndroidX.RecyclerView.Widget.RecyclerView)
                    return new DatasourceRecyclerViewAdapter(CoreApp, dataSource, viewModel);

                else
                {
                    // The context comes from the presenter's top presentation and is null when
                    // there is no top presentation.
                    var context = CoreApp.GetService<IPresenter>()
                        .TopPresentation?.GetContext();

                    return new DatasourceArrayAdapter(CoreApp, dataSource, viewModel, context);
                }
            });
        }


        public override string GetBindingDeclaration(object view)
        {
            // The binding declaration is the view's Tag as a string, and it is null when no Tag is
            // set.
            if (view is View visualElement)
                return visualElement.Tag?.ToString();

            throw new Exception("Wrong View Type");
        }


        protected override void AddPresenter(IServiceCollection services)
        {
            // IPresenter resolves to whatever instance the provider returns for IAndroidPresenter,
            // so both interfaces give the same object.
            services.AddSingleton<IPresenter>(serviceProvider => serviceProvider.GetService<IAndroidPresenter>());
        }

        protected override LanguageId GetCurrentLanguage()
        {
            // The default locale's language code is parsed as a LanguageId name. A failed parse
            // leaves result at its default value, which counts as no match, so the method falls
            // back to En.
            Enum.TryParse(Java.Util.Locale.Default.Language, out LanguageId result);
            if (result != default(LanguageId))
                return result;

            return LanguageId.En;
        }

        protected override IUIThreadInvoker CreateUIThreadInvoker()
            => new AndroidUIThreadInvoker(CoreApp, StartContext);


        protected override ISystemInfoHelper CreateSystemInfoHelper()
            => new AndroidSystemInfoHelper(CoreApp);


        protected override IPlatformResourceService CreateResourceService()
            => new AndroidPlatformResourceService(CoreApp);

        protected override ITypeConverter CreateTypeConverter()
        {
            var typeConverter = base.CreateTypeConverter();

            // The Android converters are added first, then a converter that passes a
            // StyledTextInputMenuItem through unchanged as a TextInputItem.
            typeConverter.AddPlatformTypeConverters(new AndroidTypeConverterProvider(CoreApp));

            typeConverter.AddPlatformTypeConverters(new List<PlatformTypeConverter>
            {
                new PlatformTypeConverter<StyledTextInputMenuItem, TextInputItem>(value => value)
            });

            return typeConverter;
        }

        protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog)
        {
            // These ServicePointManager settings apply to the whole process: Expect: 100-continue
            // is on, and there is a limit of 140 service points and 140 connections per host.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.MaxServicePoints = 140;
            ServicePointManager.DefaultConnectionLimit = 140;

            // The helper creates the database named "CacheDatabase" using the start activity, and
            // its Path is used to open the SqliteDatabase.
            var dbHelper = DatabaseHelper.CreateDatabase(StartContext, "CacheDatabase", appLog);
            var database = new SqliteDatabase(appLog, dbHelper.Path);

            // One database instance is registered under both interfaces, so either lookup returns
            // the same object.
            services.AddSingleton<IDatabase>(database);
            services.AddSingleton<IExtendedDatabase>(database);
            services.AddSingleton(new DrawableProvider());

            // This app object is itself the registered list adapter factory.
            services.AddSingleton<IListAdapterFactory>(this);
            services.AddSingleton<IPlatformService, AndroidPlatformService>();
            services.AddSingleton<IServiceHelper, AndroidServiceHelper>();
            services.AddSingleton<IAppStoreHelper, AndroidAppStoreHelper>();
            services.AddSingleton<ITimeAndDatePickerService, AndroidTimeAndDatePickerService>();
            services.AddSingleton<IPlatformPermissionHelper, AndroidPermissionHelper>();
            // The factory delays reading the dialog strings until the config is first resolved.
            services.AddSingleton(serviceProvider => CreatePermissionConfig());
            services.AddSingleton<IScreenBrightnessService, AndroidScreenBrightnessService>();
            services.AddSingleton<IExternalBrowserService, AndroidExternalBrowserService>();
            services.AddSingleton<IHapticFeedbackService, AndroidHapticFeedbackService>();
            services.AddSingleton<ICalendarExport, CalendarExportDroid>();
            services.AddSingleton<IAppReviewHelper, AndroidAppReviewHelper>();
            services.AddSingleton<IFingerprintServiceViewModel, FingerprintServiceViewModel>();
            services.AddSingleton<IOpenSourceLicenseProvider, AndroidOpenSourceLicenseProvider>();
            services.AddSingleton<INotificationService, AndroidNotificationService>();
            services.AddSingleton<IPlatformLocationProvider, AndroidLocationProvider>();
            services.AddSingleton<IAppShortCuts, AndroidAppShortCuts>();
            services.AddSingleton<IFingerprintService, AndroidFingerprintService>();
            // The fingerprint prompt texts are looked up in the resource cache when
            // FingerprintInfo is first resolved, not at registration time.
            services.AddSingleton(_ => new FingerprintInfo(
                                                    ResourcesCacheService.GetResString(Text.FINGERPRINT_HOW_TO))
            {
                RetryText = ResourcesCacheService.GetResString(Text.TRY_AGAIN),
                AuthenticationSuccessfull = ResourcesCacheService.GetResString(Text.AUTHENTICATION_SUCCESSFULL),
                AuthenticationFailed = ResourcesCacheService.GetResString(Text.AUTHENTICATION_FAILED),
                AuthenticationError = ResourcesCacheService.GetResString(Text.AUTHENTICATION_ERROR),
            });

            // Runs after all the Android registrations and receives the same database instance
            // that was registered above.
            CommonInitialization.Initialize(coreApp, services, AppLifeCycleService,
                Configuration, KeyValueDatabase, ResourcesCacheService, database);
        }

        private PermissionDialogConfig CreatePermissionConfig()
            => new PermissionDialogConfig()
            {
                PermissionDontAskAgainHeader = ResourcesCacheService.GetResString(Text.NECESSARY_PERMISSION),
                PermissionDontAskAgainMessage = ResourcesCacheService.GetResString(Text.OPEN_PERMISSIONS_ANDROID_EXPLANATION),
                Cancel = ResourcesCacheService.GetResString(Text.CANCEL),
                GoToAppSettings = ResourcesCacheService.GetResString(Text.OPEN_APP_PERMISSIONS),
            };

        /// <summary>
        /// Always reports Light, whatever the device setting is.
        /// </summary>
        public override UserInterfaceStyle GetCurrentUserInterfaceStyle() => UserInterfaceStyle.Light;
    }
}
