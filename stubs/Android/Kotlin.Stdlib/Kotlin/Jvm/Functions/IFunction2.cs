// Stand-in for the Kotlin standard library's Kotlin.Jvm.Functions.IFunction2 and IFunction3 bindings (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Kotlin.Jvm.Functions {
	[Register ("kotlin/jvm/functions/Function2", "", "Kotlin.Jvm.Functions.IFunction2Invoker")]
	public interface IFunction2 : IJavaObject, IJavaPeerable {}

	[Register ("kotlin/jvm/functions/Function3", "", "Kotlin.Jvm.Functions.IFunction3Invoker")]
	public interface IFunction3 : IJavaObject, IJavaPeerable {}
}
