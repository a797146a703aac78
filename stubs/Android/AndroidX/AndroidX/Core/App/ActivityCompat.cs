// Stand-in for AndroidX Core's AndroidX.Core.App.ActivityCompat and ActivityOptionsCompat, and Android's permission prompt (Android host; see README "Stand-ins").
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

// A test answers the permission prompt as the user does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Ralranor.Tests")]

namespace AndroidX.Core.App {
	using Activity = Android.App.Activity;

	[Register ("androidx/core/app/ActivityCompat", DoNotGenerateAcw = true)]
	public class ActivityCompat : Java.Lang.Object {
		/// <summary>
		/// Android shows the system prompt, a dialog naming the permissions, and hands the user's
		/// answer to the activity (see <see cref="PermissionRequestDialog"/>).
		/// </summary>
		public static void RequestPermissions (Activity activity, string [] permissions, int requestCode) =>
			new PermissionRequestDialog (activity, permissions, requestCode).Show ();

		public static bool ShouldShowRequestPermissionRationale (Activity activity, string permission) =>
			activity.ShouldShowRequestPermissionRationale (permission);
	}

	/// <summary>
	/// Android's permission prompt over the activity: it names the permissions asked for. Allow grants
	/// them (PackageManager.GrantedPermissions); Don't allow, or cancelling the prompt, denies them,
	/// which is remembered for the rationale (PackageManager.DeniedOnce). The answer goes to the
	/// activity's OnRequestPermissionsResult once the prompt has closed, as Android does.
	/// </summary>
	internal sealed class PermissionRequestDialog : Android.App.AlertDialog {
		readonly Activity activity;
		readonly int requestCode;

		public PermissionRequestDialog (Activity activity, string [] permissions, int requestCode) : base (activity)
		{
			this.activity = activity;
			this.requestCode = requestCode;
			Permissions = permissions;
			SetButton ((int) DialogButtonType.Positive, "Allow", (s, e) => Answer (PackageManager.GrantedPermissions, Permission.Granted));
			SetButton ((int) DialogButtonType.Negative, "Don't allow", (s, e) => Answer (PackageManager.DeniedOnce, Permission.Denied));
		}

		public string [] Permissions { get; }

		public override void Cancel ()
		{
			if (IsShowing)
				Answer (PackageManager.DeniedOnce, Permission.Denied);
		}

		void Answer (ICollection<string> kept, Permission result)
		{
			Dismiss ();
			foreach (var permission in Permissions)
				kept.Add (permission);
			activity.OnRequestPermissionsResult (requestCode, Permissions, Permissions.Select (p => result).ToArray ());
		}
	}

	/// <summary>The options of a shared-element transition, kept in the bundle they give.</summary>
	[Register ("androidx/core/app/ActivityOptionsCompat", DoNotGenerateAcw = true)]
	public class ActivityOptionsCompat : Java.Lang.Object {
		public static ActivityOptionsCompat MakeSceneTransitionAnimation (Activity activity, View sharedElement, string sharedElementName) => new ActivityOptionsCompat ();

		public virtual Bundle ToBundle () => new Bundle ();
	}
}
