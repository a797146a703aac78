using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Uri = Android.Net.Uri;

namespace Ralranor.App.Core.Droid.Services.ExternalBrowser
{
    /// <summary>
    /// Opens pages in the device's browser. A page that leads back into the app comes back as the
    /// app's deep link, which is read once the app is in front again.
    /// </summary>
    public class AndroidExternalBrowserService : IExternalBrowserService
    {
        private readonly ICoreApp _coreApp;

        public AndroidExternalBrowserService(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public Task ShowBrowser(string url)
        {
            var activity = TopActivity.Of(_coreApp);
            if (activity != null && !string.IsNullOrEmpty(url))
            {
                activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(url)));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Completes when the app comes back to the foreground: with the deep link it came back with
        /// when checkUrl accepts it, else cancelled; NoBrowserFound when no app can show the page.
        /// </summary>
        public Task<UrlSchemeHitEventArgs> ShowBrowser(string url, Func<string, bool> checkUrl)
        {
            var activity = TopActivity.Of(_coreApp);
            var intent = new Intent(Intent.ActionView, Uri.Parse(url));
            if (activity == null || activity.PackageManager.ResolveActivity(intent, 0) == null)
            {
                return Task.FromResult(new UrlSchemeHitEventArgs(UrlSchemeHitError.NoBrowserFound));
            }

            var tcs = new TaskCompletionSource<UrlSchemeHitEventArgs>();
            var lifecycleService = _coreApp.GetService<IAppLifecycleService>();

            void OnAppStateChanged(object sender, AppStateChangedEventArgs args)
            {
                if (args.CurrentAppState != AppState.Unpaused)
                {
                    return;
                }

                lifecycleService.AppStateChanged -= OnAppStateChanged;
                var deepLink = _coreApp.DeepLink;
                if (deepLink != null && checkUrl?.Invoke(deepLink) == true && System.Uri.TryCreate(deepLink, UriKind.Absolute, out var response))
                {
                    _coreApp.DeepLink = null;
                    tcs.TrySetResult(new UrlSchemeHitEventArgs(deepLink, response.Fragment.TrimStart('#'), response.Query.TrimStart('?')));
                }
                else
                {
                    tcs.TrySetResult(new UrlSchemeHitEventArgs(UrlSchemeHitError.CancelWithoutError));
                }
            }

            lifecycleService.AppStateChanged += OnAppStateChanged;
            activity.StartActivity(intent);
            return tcs.Task;
        }
    }
}
