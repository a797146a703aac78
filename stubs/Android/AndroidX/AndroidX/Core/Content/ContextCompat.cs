// Stand-in for AndroidX Core's AndroidX.Core.Content.ContextCompat and PermissionChecker (Android host; see README "Stand-ins").
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using AndroidX.Core.Content.Resources;

namespace AndroidX.Core.Content {
	[Register ("androidx/core/content/ContextCompat", DoNotGenerateAcw = true)]
	public class ContextCompat : Java.Lang.Object {
		public static Drawable GetDrawable (Context context, int id) => ResourcesCompat.GetDrawable (context.Resources, id, null);

		public static int GetColor (Context context, int id) => ResourcesCompat.GetColor (context.Resources, id, null);
	}

	[Register ("androidx/core/content/PermissionChecker", DoNotGenerateAcw = true)]
	public sealed class PermissionChecker : Java.Lang.Object {
		public const int PermissionGranted = 0;
		public const int PermissionDenied = -1;

		/// <summary>
		/// Skips the app-op check PermissionChecker also makes, so its app-op denial never comes
		/// back here.
		/// </summary>
		public static int CheckSelfPermission (Context context, string permission) => (int) context.CheckSelfPermission (permission);
	}
}
