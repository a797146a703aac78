// Binding of kotlinx.serialization's KSerializer and EncodeDefault.Mode (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization {
	[Register ("kotlinx/serialization/KSerializer", "", "Kotlinx.Serialization.IKSerializerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface IKSerializer : global::Kotlinx.Serialization.IDeserializationStrategy, global::Kotlinx.Serialization.ISerializationStrategy {
	}

	/// <summary>
	/// Wraps a Java enum nested in EncodeDefault; the $ in the Java name marks the nested class
	/// Mode.
	/// </summary>
	[Register ("kotlinx/serialization/EncodeDefault$Mode", DoNotGenerateAcw=true)]
	public sealed class EncodeDefaultMode : global::Java.Lang.Enum {
		/// <summary>
		/// The constructor is internal, so enum constants come only from Java references wrapped
		/// inside this assembly and are never built in managed code.
		/// </summary>
		internal EncodeDefaultMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
