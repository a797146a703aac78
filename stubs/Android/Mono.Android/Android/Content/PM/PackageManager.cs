// Stand-in for Mono.Android's Android.Content.PM.PackageManager, PackageInfo, ApplicationInfo, ResolveInfo and their enums (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.Runtime;

namespace Android.Content.PM {
	public enum Permission {
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum ConfigChanges {
		Orientation = 128,
		UiMode = 512,
		ScreenSize = 1024,
	}

	public enum LaunchMode {
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	public enum ScreenOrientation {
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}

	[Flags]
	public enum PackageInfoFlags : long {
		Activities = 1,
	}

	/// <summary>
	/// The device's package manager. This app is the only package installed; its name and version
	/// are the running program's. The permissions the user has granted are <see cref="GrantedPermissions"/>
	/// (none until the user allows them in the permission prompt, or a test's own call grants one); a
	/// prompt the user denied is remembered, as Android does, in <see cref="DeniedOnce"/>. Android
	/// keeps both across the app's processes; here they are kept in the app's data folder.
	/// </summary>
	[Register ("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
	public class PackageManager : Java.Lang.Object {
		internal static PackageManager Instance { get; } = new PackageManager ();

		public static ICollection<string> GrantedPermissions { get; } = new KeptPermissions ("granted");

		public static ICollection<string> DeniedOnce { get; } = new KeptPermissions ("denied");

		/// <summary>Permission names, one a line in a file of the app's data folder, read at first use and written at each change.</summary>
		sealed class KeptPermissions : ICollection<string> {
			readonly string name;
			HashSet<string> set;

			public KeptPermissions (string name) { this.name = name; }

			string File => Path.Combine (Context.DataDir, "permissions-" + name);

			HashSet<string> Set => set ??= new HashSet<string> (System.IO.File.Exists (File) ? System.IO.File.ReadAllLines (File) : new string [0]);

			void Keep ()
			{
				Directory.CreateDirectory (Context.DataDir);
				System.IO.File.WriteAllLines (File, Set);
			}

			public void Add (string item) { if (Set.Add (item)) Keep (); }

			public void Clear () { Set.Clear (); Keep (); }

			public bool Remove (string item)
			{
				var removed = Set.Remove (item);
				if (removed)
					Keep ();
				return removed;
			}

			public bool Contains (string item) => Set.Contains (item);

			public void CopyTo (string [] array, int index) => Set.CopyTo (array, index);

			public int Count => Set.Count;

			public bool IsReadOnly => false;

			public IEnumerator<string> GetEnumerator () => Set.GetEnumerator ();

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => GetEnumerator ();
		}

		/// <summary>The program's version name (its informational version, else its version), as a package's manifest gives it.</summary>
		static string VersionName => Assembly.GetEntryAssembly ()?.GetCustomAttribute<AssemblyInformationalVersionAttribute> ()?.InformationalVersion
			?? Assembly.GetEntryAssembly ()?.GetName ().Version?.ToString ();

		internal ApplicationInfo AppInfo { get; } = new ApplicationInfo {
			PackageName = Assembly.GetEntryAssembly ()?.GetName ().Name ?? "app",
		};

		public virtual PackageInfo GetPackageInfo (string packageName, Android.Content.PM.PackageInfoFlags flags) =>
			packageName == AppInfo.PackageName
				? new PackageInfo { PackageName = packageName, VersionName = VersionName }
				: throw new NameNotFoundException (packageName);

		public virtual PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags) => GetPackageInfo (packageName, (Android.Content.PM.PackageInfoFlags) flags.Value);

		/// <summary>Only this app can be launched; no other package is installed.</summary>
		public virtual Intent GetLaunchIntentForPackage (string packageName) =>
			packageName == AppInfo.PackageName ? new Intent (Intent.ActionMain) : null;

		/// <summary>No installed app handles an intent that names no activity of this app.</summary>
		public virtual ResolveInfo ResolveActivity (Intent intent, Android.Content.PM.PackageInfoFlags flags) =>
			intent.ComponentType != null ? new ResolveInfo () : null;

		[Register ("android/content/pm/PackageManager$PackageInfoFlags", DoNotGenerateAcw = true)]
		public sealed class PackageInfoFlags : Java.Lang.Object {
			PackageInfoFlags (long value) { Value = value; }

			public long Value { get; }

			public static PackageInfoFlags Of (long value) => new PackageInfoFlags (value);
		}

		[Register ("android/content/pm/PackageManager$NameNotFoundException", DoNotGenerateAcw = true)]
		public class NameNotFoundException : Exception {
			public NameNotFoundException (string name) : base (name) {}
		}
	}

	[Register ("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
	public class PackageInfo : Java.Lang.Object {
		public string PackageName { get; set; }

		public string VersionName { get; set; }
	}

	[Register ("android/content/pm/ApplicationInfo", DoNotGenerateAcw = true)]
	public class ApplicationInfo : Java.Lang.Object {
		public string PackageName { get; set; }

		public int LabelRes { get; set; }

		public Java.Lang.ICharSequence NonLocalizedLabel => new Java.Lang.String (PackageName);
	}

	[Register ("android/content/pm/ResolveInfo", DoNotGenerateAcw = true)]
	public class ResolveInfo : Java.Lang.Object {}
}
