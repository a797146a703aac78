using Android.App;
using Android.Content;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Droid.Services
{
    internal static class TopActivity
    {
        /// <summary>
        /// The activity on top of the presenter's stack, else the registered Context when it is an
        /// activity; null when neither is there.
        /// </summary>
        internal static Activity Of(ICoreApp coreApp) =>
            coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity
            ?? coreApp.GetService<Context>() as Activity;
    }
}
