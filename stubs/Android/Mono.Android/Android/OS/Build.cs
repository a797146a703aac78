// Stand-in for Mono.Android's Android.OS.Build and BuildVersionCodes (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.OS {
	public enum BuildVersionCodes {
		Lollipop = 21,
		O = 26,
		P = 28,
		Q = 29,
		R = 30,
		S = 31,
		Tiramisu = 33,
		UpsideDownCake = 34,
	}

	/// <summary>
	/// The device: the host machine, running the newest Android these stand-ins follow. The host or a
	/// test's own call may set another version.
	/// </summary>
	[Register ("android/os/Build", DoNotGenerateAcw = true)]
	public class Build : Java.Lang.Object {
		public static string Manufacturer => "Android stand-in";

		public static string Model => System.Environment.MachineName;

		[Register ("android/os/Build$VERSION", DoNotGenerateAcw = true)]
		public class VERSION : Java.Lang.Object {
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
		}
	}
}
