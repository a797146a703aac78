// Stand-in for Mono.Android's Java.Lang.ICharSequence (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	[Register ("java/lang/CharSequence", "", "Java.Lang.ICharSequenceInvoker")]
	public interface ICharSequence : IJavaObject, IJavaPeerable {}
}
