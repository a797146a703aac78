// Stand-in for the Kotlin standard library's Kotlin.Reflect.IKClass binding (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Kotlin.Reflect {
	[Register ("kotlin/reflect/KClass", "", "Kotlin.Reflect.IKClassInvoker")]
	public interface IKClass : IJavaObject, IJavaPeerable {}
}
