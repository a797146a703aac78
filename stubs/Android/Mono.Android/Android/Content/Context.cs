// Stand-in for Mono.Android's Android.Content.Context (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content {
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract class Context : Java.Lang.Object {
		/// <summary>
		/// Plays Android's part for an explicit intent naming one of the app's activities: the
		/// activity is made, handed the intent and created. Any other intent is only handed over.
		/// </summary>
		public virtual void StartActivity (Intent intent)
		{
			if (intent?.ComponentType is Type type && typeof (Android.App.Activity).IsAssignableFrom (type))
				((Android.App.Activity) Activator.CreateInstance (type)).Create (intent);
			else if (intent != null)
				lock (HandedOver)
					HandedOver.Add (intent);
		}

		/// <summary>The intents handed over to other apps (mail, browser, store), in order; none of those apps runs here.</summary>
		public static IList<Intent> HandedOver { get; } = new List<Intent> ();

		public virtual void StartActivity (Intent intent, Bundle options) => StartActivity (intent);

		public const string AlarmService = "alarm";
		public const string ClipboardService = "clipboard";
		public const string InputMethodService = "input_method";
		public const string JobSchedulerService = "jobscheduler";
		public const string LayoutInflaterService = "layout_inflater";
		public const string LocationService = "location";
		public const string NotificationService = "notification";
		public const string ShortcutService = "shortcut";
		public const string VibratorService = "vibrator";

		public virtual Context ApplicationContext => Android.App.Application.Context;

		public virtual Resources Resources => Resources.System;

		public virtual AssetManager Assets { get; } = new AssetManager ();

		public virtual PackageManager PackageManager => PackageManager.Instance;

		public virtual ApplicationInfo ApplicationInfo => PackageManager.Instance.AppInfo;

		public virtual string PackageName => ApplicationInfo.PackageName;

		public virtual ContentResolver ContentResolver => ContentResolver.Instance;

		/// <summary>The theme the code sets; nothing is styled with it.</summary>
		public virtual int ThemeResId { get; private set; }

		public virtual void SetTheme (int resid) => ThemeResId = resid;

		/// <summary>The app's private files: a folder of the user's local application data, named after the package.</summary>
		public virtual Java.IO.File FilesDir => Folder ("files");

		public virtual Java.IO.File CacheDir => Folder ("cache");

		/// <summary>Android makes the app's files and cache folders when they are asked for.</summary>
		static Java.IO.File Folder (string name) => new Java.IO.File (Directory.CreateDirectory (Path.Combine (DataDir, name)).FullName);

		public virtual Java.IO.File GetDatabasePath (string name) => new Java.IO.File (Path.Combine (DataDir, "databases", name));

		internal static string DataDir => Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), Android.App.Application.Context.PackageName);

		/// <summary>A layout inflater for this context; the other services are the application's own.</summary>
		public virtual Java.Lang.Object GetSystemService (string name) =>
			name == LayoutInflaterService ? new LayoutInflater (this) : Android.App.Application.GetService (name);

		public virtual string GetString (int resId) =>
			throw new Resources.NotFoundException ($"String resource ID #0x{resId:x}");

		public TypedArray ObtainStyledAttributes (IAttributeSet set, int [] attrs) => new TypedArray (set, attrs);

		public virtual Permission CheckSelfPermission (string permission) =>
			PackageManager.GrantedPermissions.Contains (permission) ? Permission.Granted : Permission.Denied;
	}
}
