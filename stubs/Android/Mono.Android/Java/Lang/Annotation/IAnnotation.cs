// Stand-in for Mono.Android's Java.Lang.Annotation.IAnnotation (Android host; see README "Stand-ins").
using Android.Runtime;
using Java.Interop;

namespace Java.Lang.Annotation {
	[Register ("java/lang/annotation/Annotation", "", "Java.Lang.Annotation.IAnnotationInvoker")]
	public interface IAnnotation : IJavaObject, IJavaPeerable {}
}
