/*
 * Checks and requests Android runtime permissions for the app's platform-neutral permission enum.
 * GrantPermission first resolves the current top Activity. It then either only checks the
 * permission (implicit) or runs an interactive flow (explicit): an optional custom dialog, the
 * system permission prompt, a redirect to app settings, or a location-settings resolution. Answers
 * come back asynchronously through activity or app-lifecycle events and complete a
 * TaskCompletionSource that the caller awaits. Outcomes are cached through the base class and
 * persisted in the key-value database, including a per-permission flag used to detect "don't ask
 * again".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Microsoft.Extensions.Caching.Memory;
using Context = Android.Content.Context;
using Permission = Ralranor.App.Core.Contracts.Permission;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.UITest.Shared;
using IAndroidPermissionCallBackActivity = Ralranor.App.Core.Droid.Contracts.IAndroidViewModelActivity;

namespace Ralranor.App.Core.Droid.Services;

public class AndroidPermissionHelper : BasePermissionHelper, IPlatformPermissionHelper
{
    private readonly ICoreApp _coreApp;

    private readonly PermissionDialogConfig _config;

    private readonly IAskPermissionDialog? _askPermissionDialog;

    /// <summary>
    /// Minimum API level from which a permission can be requested at runtime. Below it,
    /// IsRequestablePermission returns false, AskExplicitly reports it as granted without
    /// prompting, and CheckPermissionInternal checks notifications through the notification
    /// settings instead.
    /// </summary>
    private readonly Dictionary<Permission, BuildVersionCodes> _permissionRequestableMinApi = new()
    {
        { Permission.PostNotifications, BuildVersionCodes.Tiramisu },
    };

    private readonly IUserTrackerPageAssociation _userTrackerPageAssociation;

    private readonly IServiceHelper _serviceHelper;

    private readonly IFeatureFlags _featureFlags;

    private readonly IUserTracker? _userTracker;

    /// <summary>
    /// Overwritten on every GrantPermission call and read by the check and request helpers. Those
    /// helpers therefore act on the Activity resolved by the most recent call. When it is null they
    /// fall back to the paths that need no Activity.
    /// </summary>
    private Activity? _context;

    /// <summary>
    /// Prefix for the persisted denial flag, followed by the enum name, for example
    /// "PermissionNeverAskAgainCamera".
    /// </summary>
    private const string PermissionNeverAskAgainBase = "PermissionNeverAskAgain";

    public AndroidPermissionHelper(
        ICoreApp coreApp,
        PermissionDialogConfig config,
        IKeyValueDatabase keyValueDatabase,
        IFeatureFlags featureFlags,
        IServiceHelper serviceHelper,
        IUserTracker? userTracker = null,
        IUserTrackerPageAssociation? userTrackerPageAssociation = null,
        IAskPermissionDialog? askPermissionDialog = null)
    {
        _coreApp = coreApp;
        _config = config;
        _askPermissionDialog = askPermissionDialog;
        Database = keyValueDatabase;
        _featureFlags = featureFlags;
        _userTracker = userTracker;
        // Stored even when null. It is only dereferenced inside the result handler's
        // HasUserTracker branch.
        _userTrackerPageAssociation = userTrackerPageAssociation!;
        _serviceHelper = serviceHelper;
        // An async void method, so loading persisted results continues after the constructor
        // returns. The cache may still be filling when the first request arrives.
        ConvertPermissionsListToDictionary();
    }

    public async Task<GrantPermissionState> GrantPermission(
        Permission permission,
        RequestState requestState)
    {
        // Prefers the platform view of the topmost presentation and otherwise falls back to a
        // registered Context that is an Activity. If neither yields one, _context stays null and
        // AskExplicitly cannot show a system prompt.
        _context = (Activity?)_coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView ?? _coreApp.GetService<Context>() as Activity;

        return requestState == RequestState.Implicit
            ? await AskImplicitly(permission)
            : await AskExplicitly(permission);
    }

    /// <summary>
    /// Records a refusal in the base-class cache without asking the system.
    /// </summary>
    public void DenyPermission(Permission permission) => CacheGrantRequest(permission, false, _coreApp.AppLog);

    public async Task<PermissionDialogResult> ShowPermissionDialog(Permission permission)
    {
        // None means no custom dialog was injected. AskExplicitly treats that the same as
        // "continue to the system prompt".
        var result = PermissionDialogResult.None;
        if (_askPermissionDialog != null)
        {
            result = await _askPermissionDialog.AskPermission(permission);
        }

        return result;
    }

    public bool IsRequestablePermission(Permission permission)
    {
        switch (permission)
        {
            case Permission.AccessCoarseLocation:
            case Permission.WriteExternalStorage:
            case Permission.AccessFineLocation:
            case Permission.WriteCalendar:
            case Permission.Camera:
            case Permission.Callphone:
                return true;

            // On devices below Tiramisu, notifications need no runtime request, so this reports
            // the permission as not requestable.
            case Permission.PostNotifications:
                if (_permissionRequestableMinApi.ContainsKey(permission))
                {
                    var kvpPair = _permissionRequestableMinApi.FirstOrDefault(p => p.Key == permission);
                    if (Build.VERSION.SdkInt < kvpPair.Value) return false;
                }

                return true;
            default:
                // Every enum value not listed above throws, so a new Permission member must be
                // added here.
                throw new ArgumentOutOfRangeException(nameof(permission), permission, "RequestablePermission - Permission fehlt");
        }
    }

    private async Task<GrantPermissionState> AskExplicitly(Permission permission)
    {
        // May be completed later by an event handler rather than in this method. Every branch
        // funnels into the single await at the end.
        var tcs = new TaskCompletionSource<GrantPermissionState>();

        bool grantState = CheckPermissionInternal(permission);
        // Read before this call caches anything, so the final branch can tell whether the
        // permission was ever recorded.
        var cachedRequestResult = GetCachedGrantRequest(permission);

        // Standortberechtigung kann pro Berechtigung angefragt werden, aber eine Anfrage kann beide Berechtigungen einschließen
        if (permission == Permission.AccessCoarseLocation && grantState)
        {
            // Coarse counts as granted only if Fine is too. With only coarse granted, the flow
            // continues and asks to upgrade to fine location.
            grantState = CheckPermissionInternal(Permission.AccessFineLocation);
        }

        if (!grantState && _context != null)
        {
            if (_context is IAndroidPermissionCallBackActivity permissionCallBackActivity)
            {
                // Subscribed before the request is made so the result event is not missed. Every
                // exit that does not reach the system prompt unsubscribes again.
                permissionCallBackActivity.RequestPermissionsResult += OnPermissionRequestResult;
            }
            else
            {
                throw new Exception("Activity does not have Permission Request Event");
            }

            var permissionList = new List<string>
            {
                TranslatePermission(permission),
            };

            //Kann nur eine Berechtigung von beiden anfragen wenn erst die anderen nicht angefragt wurde
            if (permission is Permission.AccessFineLocation or Permission.AccessCoarseLocation)
            {
                // Android lets coarse be requested alone but can upgrade to fine only once coarse
                // is held. Example: asking for Fine with nothing granted requests [Fine, Coarse].
                // Asking for either while coarse is already held requests [Fine] only.
                if (CheckPermissionInternal(Permission.AccessCoarseLocation))
                {
                    permissionList = new List<string>
                    {
                        TranslatePermission(Permission.AccessFineLocation),
                    };
                }
                else
                {
                    permissionList.Add(permission == Permission.AccessCoarseLocation ? TranslatePermission(Permission.AccessFineLocation) : TranslatePermission(Permission.AccessCoarseLocation));
                }
            }

            if (_permissionRequestableMinApi.ContainsKey(permission))
            {
                var kvpPair = _permissionRequestableMinApi.FirstOrDefault(p => p.Key == permission);
                // Below the minimum API, the permission is reported as granted without prompting.
                if (Build.VERSION.SdkInt < kvpPair.Value)
                {
                    permissionCallBackActivity.RequestPermissionsResult -= OnPermissionRequestResult;
                    tcs.TrySetResult(new GrantPermissionState(true, true));
                    return await tcs.Task;
                }
            }

            // Location requests skip the custom dialog. For any other permission, only a None
            // result lets the system prompt appear.
            var locationAlert = permission is Permission.AccessFineLocation or Permission.AccessCoarseLocation
                ? PermissionDialogResult.None
                : await ShowPermissionDialog(permission);
            if (locationAlert == PermissionDialogResult.None)
            {
                // When the system will no longer show its prompt, the user is offered the app
                // settings instead.
                if (NeverAskAgainSelected(_context, permission))
                {
                    permissionCallBackActivity.RequestPermissionsResult -= OnPermissionRequestResult;
                    var result = await _coreApp.GetService<IPresenter>().ShowMessageAsync(
                        _config.PermissionDontAskAgainMessage,
                        _config.PermissionDontAskAgainHeader,
                        UITestAutomation.PERMISSION_DO_NOT_ASK_AGAIN,
                        _config.GoToAppSettings,
                        _config.Cancel);
                    // The first button (go to settings) returns 0. The lifecycle handler is
                    // subscribed before leaving, so the task completes when the app resumes. Any
                    // other choice completes it as denied.
                    if (result == 0)
                    {
                        _coreApp.GetService<IAppLifecycleService>().AppStateChanged += OnAppStateChanged;
                        _serviceHelper.OpenSettings(); //goto settings
                    }
                    else
                    {
                        tcs.TrySetResult(new GrantPermissionState(false, true));
                    }
                }
                else
                {
                    // The request code is the enum value. The result handler does not check it and
                    // relies on being subscribed only while this request is pending.
                    var requestCode = (int)permission;
                    if (ActivityCompat.ShouldShowRequestPermissionRationale(_context, permissionList[0]))
                    {
                        ActivityCompat.RequestPermissions(_context, permissionList.ToArray(), requestCode);
                    }
                    else
                    {
                        ActivityCompat.RequestPermissions(_context, permissionList.ToArray(), requestCode);
                    }
                }
            }
            else
            {
                permissionCallBackActivity.RequestPermissionsResult -= OnPermissionRequestResult;
                // Any dialog answer other than None records a refusal and completes the task as
                // denied without asking the system.
                if (locationAlert == PermissionDialogResult.CancelAnyway)
                {
                    DenyPermission(permission);
                    tcs.TrySetResult(new GrantPermissionState(false, true));
                }
                else
                {
                    DenyPermission(permission);
                    tcs.SetResult(new GrantPermissionState(false, true));
                }
            }

            // Local function that captures this call's permission, task and activity. Results with
            // an empty GrantResults array are ignored and leave it subscribed. Only the first
            // grant result is used, which belongs to permissionList[0], so for location it is Fine
            // whenever that was listed first.
            void OnPermissionRequestResult(object? sender, PermissionRequestResultEventArgs permissionRequestResultEventArgs)
            {
                if (permissionRequestResultEventArgs.GrantResults.Length != 0)
                {
                    var grantResult = permissionRequestResultEventArgs.GrantResults.First();
                    var permissionState = grantResult == Android.Content.PM.Permission.Granted;

                    CacheGrantRequest(permission, permissionState, _coreApp.AppLog);

                    if (!permissionState)
                    {
                        // Sets the persisted flag that NeverAskAgainSelected later compares with
                        // the system's rationale state.
                        SetShouldShowStatus(permission);
                    }

                    if (_featureFlags.HasUserTracker)
                    {
                        // Only permissions that ConvertPermissionType maps to a special page are
                        // tracked, as a page view plus an allow/deny click event.
                        if (ConvertPermissionType(permission) is { } specialPageType)
                        {
                            var axPath = _userTrackerPageAssociation.GetSpecialPagePath(specialPageType);
                            _userTracker?.TrackPages(axPath);
                            _userTracker?.TrackEvent("klick", permissionState ? "allow" : "don_t_allow", axPath).DoNotWait(_coreApp.AppLog);
                        }
                    }

                    tcs.TrySetResult(new GrantPermissionState(permissionState, true));
                    permissionCallBackActivity.RequestPermissionsResult -= OnPermissionRequestResult;
                }
            }

            // Raised on every lifecycle change. Only the return to Unpaused re-checks the
            // permission, after the user may have changed it in settings. It then caches and
            // completes the result and unsubscribes.
            void OnAppStateChanged(object? sender, AppStateChangedEventArgs appStateChangedEventArgs)
            {
                if (appStateChangedEventArgs.CurrentAppState == AppState.Unpaused)
                {
                    var newActivePermissionState = CheckPermissionInternal(permission);
                    CacheGrantRequest(permission, newActivePermissionState, _coreApp.AppLog);
                    tcs.TrySetResult(new GrantPermissionState(newActivePermissionState, true));

                    _coreApp.GetService<IAppLifecycleService>().AppStateChanged -= OnAppStateChanged;
                }
            }
        }
        else if (permission is Permission.AccessFineLocation or Permission.AccessCoarseLocation && !await _coreApp.GetService<ILocationProvider>().GetGpsStatus())
        {
            // This branch handles a location permission that is already granted, or cannot be
            // prompted for, while the location provider reports GPS off.
            var locationManager = (LocationManager?)((Context?)_context)?.GetSystemService(Context.LocationService);
            var settingsClient = LocationServices.GetSettingsClient(_context);
            var locationRequest = new Android.Gms.Location.LocationRequest.Builder(100, 10000)
                .SetMinUpdateIntervalMillis(5000)
                .Build();
            var builder = new LocationSettingsRequest.Builder().AddLocationRequest(locationRequest);
            var locationSettingsRequest = builder.Build();
            builder.SetAlwaysShow(true);

            // The system settings-resolution flow only runs when GPS is off and the top view can
            // deliver activity results. Otherwise control falls through to the result below.
            if (locationManager == null || !locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                if (_coreApp.GetService<IPresenter>().TopPresentation.PlatformView is IAndroidPermissionCallBackActivity permissionCallBackActivity)
                {
                    var locationSettingsCompletionTcs = new TaskCompletionSource<bool>();
                    var onSettingsResultCompleteListener = new LocationSettingsResultCompleteListener(_context!);

                    permissionCallBackActivity.ActivityResultEvent += (sender, activityResultEventArgs) =>
                    {
                        // This is the request code that
                        // LocationSettingsResultCompleteListener uses to start the resolution. Any
                        // result with that code counts as done, whatever the user picked.
                        if (activityResultEventArgs.RequestCode == LocationSettingsResultCompleteListener.ResolvableApiExceptionRequestCode)
                        {
                            locationSettingsCompletionTcs.TrySetResult(true);
                        }
                    };

                    settingsClient!.CheckLocationSettings(locationSettingsRequest).AddOnSuccessListener(
                        _context!,
                        onSettingsResultCompleteListener).AddOnFailureListener(_context!, onSettingsResultCompleteListener);

                    // Always true once the handler above fires. The permission is re-checked
                    // afterwards, because the resolution flow does not report it.
                    var gpsStatus = await locationSettingsCompletionTcs.Task;
                    var newActivePermissionState = CheckPermissionInternal(permission);
                    CacheGrantRequest(permission, newActivePermissionState, _coreApp.AppLog);
                    tcs.TrySetResult(new GrantPermissionState(newActivePermissionState, gpsStatus));
                }
            }

            // Has no effect if the settings flow already completed the task. Otherwise it reports
            // the earlier check with the second flag false.
            tcs.TrySetResult(new GrantPermissionState(grantState, false));
        }
        else
        {
            // The permission is already in its final state here. It is cached only the first time
            // it is seen, so existing cached entries are not overwritten.
            tcs.SetResult(new GrantPermissionState(grantState, false));
            if (cachedRequestResult.NotYetRequested)
            {
                CacheGrantRequest(permission, grantState, _coreApp.AppLog);
            }
        }

        return await tcs.Task;
    }

    private Task<GrantPermissionState> AskImplicitly(Permission permission)
    {
        // No UI is shown: the result is just the current check, with the second flag false.
        return Task.FromResult(new GrantPermissionState(CheckPermissionInternal(permission), false));
    }

    private bool CheckPermissionInternal(Permission permission)
    {
        if (_permissionRequestableMinApi.ContainsKey(permission))
        {
            var kvpPair = _permissionRequestableMinApi.FirstOrDefault(p => p.Key == permission);
            // Below the minimum API, notifications are judged by whether they are enabled. Any
            // other permission listed in the map counts as granted.
            if (Build.VERSION.SdkInt < kvpPair.Value) return permission != Permission.PostNotifications || CheckNotificationStatus();
        }

        if (_context != null)
        {
            // Without an Activity, only PostNotifications is actually checked, through the
            // notification settings. Every other permission reports true.
            var result = PermissionChecker.CheckSelfPermission(_context, TranslatePermission(permission));

            if (result != PermissionChecker.PermissionGranted)
            {
                _coreApp.AppLog.Info($"############### Permission: {permission} denied or not yet requested.");
                return false;
            }

            _coreApp.AppLog.Info($"############### Permission: {permission} already granted.");
        }
        else if (permission == Permission.PostNotifications)
        {
            return CheckNotificationStatus();
        }

        return true;
    }

    /// <summary>
    /// Uses the application context when no Activity has been resolved yet.
    /// </summary>
    private bool CheckNotificationStatus() => NotificationManagerCompat.From((Context?)_context ?? Application.Context).AreNotificationsEnabled();

    /// <summary>
    /// Reads one persisted entry per enum name and parses each Id back into the enum. An entry is
    /// copied into the cache only when no value exists yet, so results recorded during the session
    /// take precedence. Failures from Set are swallowed.
    /// </summary>
    private async void ConvertPermissionsListToDictionary()
    {
        var listFromDb = new List<PermissionDbEntry>();

        foreach (var permission in Enum.GetValues(typeof(Permission)))
        {
            var dbEntry = await Database.GetValueAsync<PermissionDbEntry>(permission.ToString());
            if (dbEntry != null)
            {
                listFromDb.Add(dbEntry);
            }
        }

        foreach (var permissionDbEntry in listFromDb)
        {
            var result = Enum.TryParse(permissionDbEntry.Id, out Permission permission);
            if (result)
            {
                var requestResultFound = CachedGrantRequests.TryGetValue(permission, out bool _);
                if (!requestResultFound)
                {
                    try
                    {
                        CachedGrantRequests.Set(permission, permissionDbEntry.Status);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the app enum to Android manifest permission strings. Unmapped values throw.
    /// </summary>
    private string TranslatePermission(Permission permission)
    {
        switch (permission)
        {
            case Permission.AccessCoarseLocation:
                return Manifest.Permission.AccessCoarseLocation;
            case Permission.AccessFineLocation:
                return Manifest.Permission.AccessFineLocation;
            case Permission.WriteExternalStorage:
                return Manifest.Permission.WriteExternalStorage;
            case Permission.PostNotifications:
                return Manifest.Permission.PostNotifications;
            case Permission.Camera:
                return Manifest.Permission.Camera;
            case Permission.WriteCalendar:
                return Manifest.Permission.WriteCalendar;
            case Permission.Callphone:
                return Manifest.Permission.CallPhone;
            default:
                throw new ArgumentOutOfRangeException(nameof(permission), permission, null);
        }
    }

    /// <summary>
    /// Compares the stored denial flag with the system rationale state. Before any denial both are
    /// false, so the result is false. After one denial Android normally reports rationale as true,
    /// matching the flag, so again false. With the flag true but rationale false, the user chose
    /// "don't ask again" and this returns true.
    /// </summary>
    private bool NeverAskAgainSelected(Activity activity, Permission permission)
    {
        var androidPermission = TranslatePermission(permission);
        var shouldShow = GetRatinaleDisplayStatus(permission);
        var rationale = activity.ShouldShowRequestPermissionRationale(androidPermission);
        return shouldShow != rationale;
    }

    private void SetShouldShowStatus(Permission permission)
    {
        // Written after every denied system prompt and never cleared by this class.
        var key = PermissionNeverAskAgainBase + permission;
        Database.SetValue(key, new BoolDatabaseEntry() { Value = true });
    }

    private bool GetRatinaleDisplayStatus(Permission permission)
    {
        var key = PermissionNeverAskAgainBase + permission;
        // Accepts either the legacy plain-bool entry or a BoolDatabaseEntry under the same key.
        // Either being true marks a prior denial.
        return Database.GetObsoleteValue<bool>(key) || (Database.GetValue<BoolDatabaseEntry>(key)?.Value ?? false);
    }
}
