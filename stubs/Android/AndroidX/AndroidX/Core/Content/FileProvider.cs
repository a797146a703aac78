// Stand-in for AndroidX Core's AndroidX.Core.Content.FileProvider (Android host; see README "Stand-ins").
using Android.Content;
using Android.Runtime;

namespace AndroidX.Core.Content {
	/// <summary>Shares an app file under a content address of the provider's authority.</summary>
	[Register ("androidx/core/content/FileProvider", DoNotGenerateAcw = true)]
	public class FileProvider : Java.Lang.Object {
		public static Android.Net.Uri GetUriForFile (Context context, string authority, Java.IO.File file) =>
			Android.Net.Uri.Parse ("content://" + authority + "/" + System.IO.Path.GetFileName (file.Path));
	}
}
