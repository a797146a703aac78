// Stand-in for the Kotlin standard library's Kotlin.Unit binding (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Kotlin {
	[Register ("kotlin/Unit", DoNotGenerateAcw = true)]
	public sealed class Unit : Java.Lang.Object {}
}
