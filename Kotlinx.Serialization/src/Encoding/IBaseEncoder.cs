// Binding of kotlinx.serialization's common encoder/decoder roots (calls into Java go through stubs/Android).
using System;
using Android.Runtime;

namespace Kotlinx.Serialization.Encoding {
	/// <summary>Common root of IEncoder and ICompositeEncoder.</summary>
	public interface IBaseEncoder : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}

	/// <summary>Common root of IDecoder and ICompositeDecoder.</summary>
	public interface IBaseDecoder : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	}
}
