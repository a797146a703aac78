/*
 * Opens the store page of the running app through the store helper, using a store URI built from
 * the top activity's package name. With no activity on top it opens nothing and returns an already
 * completed task.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Asks for a review on the app's page in the store app.
    /// </summary>
    public class AndroidAppReviewHelper : IAppReviewHelper
    {
        private readonly ICoreApp _coreApp;
        private readonly IAppStoreHelper _appStoreHelper;

        public AndroidAppReviewHelper(ICoreApp coreApp, IAppStoreHelper appStoreHelper)
        {
            _coreApp = coreApp;
            _appStoreHelper = appStoreHelper;
        }

        public Task RequestReview()
        {
            var activity = TopActivity.Of(_coreApp);
            return activity != null
                ? _appStoreHelper.OpenAppStore("market://details?id=" + activity.PackageName)
                : Task.CompletedTask;
        }
    }
}
