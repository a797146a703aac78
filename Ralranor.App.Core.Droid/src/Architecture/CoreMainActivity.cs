using System;
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Lifecycle;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Logging;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Base of the launcher activity. It makes the process's one CoreApp, and CompleteOnCreate creates,
    /// initialises and starts the app, whose start command has the presenter show the first screen.
    /// </summary>
    public abstract class CoreMainActivity : AppCompatActivity
    {
        private static readonly AndroidLogging Logging = new AndroidLogging();

        private readonly string _logIdentifier;
        private readonly bool _isDebug;

        /// <summary>
        /// isDebug becomes CoreApp.IsDebug (strict resource checks) and logs down to Verbose; otherwise
        /// from Warning up.
        /// </summary>
        protected CoreMainActivity(string logIdentifier, bool isDebug)
        {
            _logIdentifier = logIdentifier;
            _isDebug = isDebug;
        }

        /// <summary>
        /// The app of this process, for Android objects that are created without it; null before the
        /// first launcher activity was created.
        /// </summary>
        public static ICoreApp CoreApp { get; private set; }

        protected IAppLog AppLog { get; private set; }

        /// <summary>
        /// The head's factory of its app.
        /// </summary>
        protected abstract IAndroidApp CreateApp(Activity startContext, IAppLifecycleService lifeCycleService, IViewLifecycleService viewLifecycleService);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppLog = Logging.Initialize(_logIdentifier, _isDebug ? LogLevel.Verbose : LogLevel.Warning);
            // The static facade (013's Log) writes to the same log.
            Log.AppLog = AppLog;
            CoreApp ??= new Core.CoreApp { IsDebug = _isDebug };
        }

        /// <summary>
        /// Creates and initialises the app on the first launch, then starts it. A later launch, e.g. from a
        /// notification or a link, starts the app again from this activity, so that its start command sees
        /// what the launch brought.
        /// </summary>
        protected async void CompleteOnCreate()
        {
            try
            {
                var app = CoreApp.Current as IAndroidApp;
                if (app == null)
                {
                    var lifecycleService = new AndroidAppLifecycleService(AppLog);
                    Application.RegisterActivityLifecycleCallbacks(lifecycleService);
                    ProcessLifecycleOwner.Get().Lifecycle.AddObserver(lifecycleService);

                    app = CreateApp(this, lifecycleService, lifecycleService);
                    app.Context = this;
                    CoreApp.IsInitializingInProgress = true;
                    CoreApp.InitializeApp(app, AppLog);
                }

                app.Context = this;
                await app.Start();
                CoreApp.InitializationTcs.TrySetResult(true);
            }
            catch (Exception ex)
            {
                AppLog.Ex("CoreMainActivity - the app did not start", ex);
                CoreApp.InitializationTcs.TrySetException(ex);
            }
            finally
            {
                CoreApp.IsInitializingInProgress = false;
            }
        }
    }
}
