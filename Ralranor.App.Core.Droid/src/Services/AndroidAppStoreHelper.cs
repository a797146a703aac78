using System.Threading.Tasks;
using Android.Content;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Uri = Android.Net.Uri;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Opens store pages and other apps through Android intents.
    /// </summary>
    public class AndroidAppStoreHelper : IAppStoreHelper
    {
        private const string StoreAppUrl = "market://details?id=";

        private readonly ICoreApp _coreApp;

        public AndroidAppStoreHelper(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public Task OpenAppStore(string url)
        {
            var activity = TopActivity.Of(_coreApp);
            if (activity != null && !string.IsNullOrEmpty(url))
            {
                activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(url)));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the app when it is installed, else opens its page in the store app.
        /// </summary>
        public Task OpenExternalAppOrStore(string appId)
        {
            var activity = TopActivity.Of(_coreApp);
            if (activity != null && !string.IsNullOrEmpty(appId))
            {
                var launchIntent = activity.PackageManager.GetLaunchIntentForPackage(appId);
                activity.StartActivity(launchIntent ?? new Intent(Intent.ActionView, Uri.Parse(StoreAppUrl + appId)));
            }

            return Task.CompletedTask;
        }
    }
}
