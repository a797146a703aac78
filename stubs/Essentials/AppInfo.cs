// Stand-in for Xamarin.Essentials' AppInfo (over the Android host stand-in; see README "Stand-ins").
using Android.App;
using Android.Content.PM;

namespace Xamarin.Essentials
{
    /// <summary>The app's package name and version, as the package manager has them.</summary>
    public static class AppInfo
    {
        public static string PackageName => Application.Context.PackageName;

        public static string VersionString => Application.Context.PackageManager.GetPackageInfo(PackageName, (PackageInfoFlags)0).VersionName;
    }
}
