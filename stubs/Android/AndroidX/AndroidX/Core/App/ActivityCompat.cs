// Stand-in for AndroidX Core's AndroidX.Core.App.ActivityCompat and ActivityOptionsCompat (Android host; see README "Stand-ins").
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Core.App {
	using Activity = Android.App.Activity;

	[Register ("androidx/core/app/ActivityCompat", DoNotGenerateAcw = true)]
	public class ActivityCompat : Java.Lang.Object {
		/// <summary>
		/// Android shows the system prompt and hands the user's answer to the activity. No user answers
		/// here: each permission is answered as the device grants it already (PackageManager.GrantedPermissions),
		/// and a denial is remembered for the rationale, as Android does.
		/// </summary>
		public static void RequestPermissions (Activity activity, string [] permissions, int requestCode)
		{
			var results = permissions.Select (activity.CheckSelfPermission).ToArray ();
			foreach (var denied in permissions.Where ((p, i) => results [i] == Permission.Denied))
				PackageManager.DeniedOnce.Add (denied);
			activity.OnRequestPermissionsResult (requestCode, permissions, results);
		}

		public static bool ShouldShowRequestPermissionRationale (Activity activity, string permission) =>
			activity.ShouldShowRequestPermissionRationale (permission);
	}

	/// <summary>The options of a shared-element transition, kept in the bundle they give.</summary>
	[Register ("androidx/core/app/ActivityOptionsCompat", DoNotGenerateAcw = true)]
	public class ActivityOptionsCompat : Java.Lang.Object {
		public static ActivityOptionsCompat MakeSceneTransitionAnimation (Activity activity, View sharedElement, string sharedElementName) => new ActivityOptionsCompat ();

		public virtual Bundle ToBundle () => new Bundle ();
	}
}
