// Stand-in for the Kotlin standard library's Kotlin.Jvm.Functions.IFunction1 binding (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Kotlin.Jvm.Functions {
	[Register ("kotlin/jvm/functions/Function1", "", "Kotlin.Jvm.Functions.IFunction1Invoker")]
	public interface IFunction1 : IJavaObject, IJavaPeerable {}
}
