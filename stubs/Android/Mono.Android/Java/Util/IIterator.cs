// Stand-in for Mono.Android's Java.Util.IIterator (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Java.Util {
	[Register ("java/util/Iterator", "", "Java.Util.IIteratorInvoker")]
	public interface IIterator : IJavaObject, IJavaPeerable {}
}
