// Stand-in for the Kotlin standard library's Kotlin.Jvm.Internal.DefaultConstructorMarker binding (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Kotlin.Jvm.Internal {
	[Register ("kotlin/jvm/internal/DefaultConstructorMarker", DoNotGenerateAcw = true)]
	public sealed class DefaultConstructorMarker : Java.Lang.Object {}
}
