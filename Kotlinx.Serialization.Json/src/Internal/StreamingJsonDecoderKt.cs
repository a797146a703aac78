/*
 * Binds the Java class StreamingJsonDecoderKt as a sealed managed wrapper with no callable Java
 * members. It provides the JNI class handle, the shared _members lookup table and a constructor
 * for wrapping an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal;

[global::Android.Runtime.Register("kotlinx/serialization/json/internal/StreamingJsonDecoderKt", DoNotGenerateAcw=true)]
public sealed partial class StreamingJsonDecoderKt : global::Java.Lang.Object {
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {return _members;}
	}

	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMembers (global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)]
	protected override global::System.Type ThresholdType {
		get {
			return _members.ManagedPeerType;
		}
	}

	/// <summary>
	/// Internal, so instances come only from wrapping Java references within this assembly. The
	/// transfer argument decides who releases the reference.
	/// </summary>
	internal StreamingJsonDecoderKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/StreamingJsonDecoderKt", typeof (StreamingJsonDecoderKt));
}
