// Stand-in for Xamarin.Essentials' FileSystem (over the Android host stand-in; see README "Stand-ins").
using Android.App;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>The app's cache folder.</summary>
        public static string CacheDirectory => Application.Context.CacheDir.AbsolutePath;
    }
}
