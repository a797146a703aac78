// Binding of kotlinx.serialization's SerialKind (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Descriptors {
	[Register ("kotlinx/serialization/descriptors/SerialKind", DoNotGenerateAcw=true)]
	public abstract class SerialKind : global::Java.Lang.Object {
		protected SerialKind (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
