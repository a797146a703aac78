// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager (Android host; see README "Stand-ins").
namespace Android.Runtime {
	public static class ResourceIdManager {
		/// <summary>Android moves a library's resource numbers onto the app's here; the numbers the designers hold stay as they are.</summary>
		public static void UpdateIdValues () {}
	}
}
