/*
 * Answers app, device and locale queries on Android. App-specific values come from the activity of
 * the top presented view, reached through the core app's presenter service. When there is no such
 * activity, methods fall back to Xamarin.Essentials AppInfo or return an empty string. Device
 * values read the static Build fields, and the language comes from the default Java locale.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.BaseTypes;
using System;
using Xamarin.Essentials;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidSystemInfoHelper : Core.Contracts.ISystemInfoHelper
    {
        private readonly ICoreApp _coreApp;

        public AndroidSystemInfoHelper(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public string GetAppName()
        {
            var activity = _coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity;
            if (activity != null)
            {
                var applicationInfo = activity.ApplicationInfo;
                int nameResId = applicationInfo.LabelRes;
                // A non-zero label resource id means the app name is localized and is looked up as
                // a string. Otherwise the label was given as plain text.
                if (nameResId != 0)
                    return activity.GetString(nameResId);
                else
                    return applicationInfo.NonLocalizedLabel.ToString();
            }
            return "";
        }

        public string GetAppIdentifier()
        {
            var activity = _coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity;
            return activity?.PackageName ?? AppInfo.PackageName;
        }

        public string GetAppVersion()
        {
            var activity = _coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity;
            if (activity != null)
            {
                // API level 33 and later use the PackageInfoFlags overload. Earlier levels use the
                // integer flags overload, here with no flags set.
                if ((int)Build.VERSION.SdkInt >= 33) // Android 13 https://developer.android.com/reference/android/os/Build.VERSION_CODES
                    return activity.PackageManager.GetPackageInfo(activity.PackageName, PackageManager.PackageInfoFlags.Of(0)).VersionName;
                else
                    return activity.PackageManager.GetPackageInfo(activity.PackageName, (PackageInfoFlags)0).VersionName;
            }
            return AppInfo.VersionString;
        }

        public string GetDeviceId()
        {
            var activity = _coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity;
            if (activity == null)
                return "";

            // Reads the ANDROID_ID secure setting through the activity's content resolver.
            return Android.Provider.Settings.Secure.GetString(activity.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        }

        public string GetOperationSystemVersion()
        {
            // SdkInt is the BuildVersionCodes enum, so this returns its member name, or the number
            // when no member matches, rather than a release string.
            return Build.VERSION.SdkInt.ToString();
        }

        public string GetDeviceName()
        {
            return Build.Manufacturer + " " + Build.Model;
        }

        public string GetDeviceManufacturer()
        {
            return Build.Manufacturer;
        }

        public string GetDeviceModel()
        {
            return Build.Model;
        }

        /// <summary>
        /// Returns the constant true without checking the device.
        /// </summary>
        public bool IsGooglePayAvailable()
        {
            return true;
        }

        public bool IsApplePayAvailable()
        {
            return false;
        }

        public LanguageId GetLanguage()
        {
            // The parse is case-sensitive against member names. When it fails, the out value is
            // the enum's default, and a result equal to None falls back to DefaultLanguageId.
            Enum.TryParse<LanguageId>(Java.Util.Locale.Default.Language, out var parsedLanguage);
            if (parsedLanguage == LanguageId.None)
                return LanguageId.DefaultLanguageId;
            else
                return parsedLanguage;
        }
    }
}
