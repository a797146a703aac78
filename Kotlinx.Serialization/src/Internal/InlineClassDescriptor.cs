/*
 * Exposes the Kotlin serialization class kotlinx/serialization/internal/InlineClassDescriptor to
 * .NET as a managed peer that creates and calls the Java object through JNI. A static member table
 * keyed by that JNI class name finds the Java class and caches method IDs, and every member here
 * goes through it. The public constructor builds a new Java instance and binds its handle to this
 * wrapper, while the internal one wraps a reference that already exists. IsInline, Equals and
 * GetHashCode forward to the Java methods, so their results come entirely from the Java side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	/// <summary>
	/// <para>An implementation of a plugin-generated serial descriptor, where serialization logic similar to <see cref="Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor" /> should be generated. </para>
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/InlineClassDescriptor", DoNotGenerateAcw=true)]
	public sealed partial class InlineClassDescriptor : global::Kotlinx.Serialization.Internal.PluginGeneratedSerialDescriptor {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal InlineClassDescriptor (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;)V", "")]
		public unsafe InlineClassDescriptor (string? name, global::Kotlinx.Serialization.Internal.IGeneratedSerializer generatedSerializer) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call bound no Java object, so a non-zero handle means one is already
			// attached to this peer, and creating another here would replace it.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// A null serializer is sent as a null reference; a non-null one must derive from
				// Java.Lang.Object or the cast throws InvalidCastException.
				__args [1] = new global::Java.Interop.JniArgumentValue ((generatedSerializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) generatedSerializer).Handle);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;)V", GetType (), __args);
				// SetHandle sits between the two creation steps because FinishCreateInstance is
				// given this peer and works on its handle; TransferLocalRef makes the peer own the
				// returned local reference.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lkotlinx/serialization/internal/GeneratedSerializer;)V", this, __args);
			} finally {
				// The string's local reference is freed whether or not construction throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				// Java got only the raw handle, so this keeps the managed serializer wrapper from
				// being collected before the call returns.
				GC.KeepAlive (generatedSerializer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='InlineClassDescriptor']/method[@name='isInline' and count(parameter)=0]"
		public override unsafe bool IsInline {
			[global::Android.Runtime.Register ("isInline", "()Z", "")]
			get {
				// The id pairs the Java method name with its JNI signature and is the key for the
				// cached method lookup.
				const string __id = "isInline.()Z";
				try {
					// Dispatched virtually, so the answer comes from the object's actual Java
					// class.
					bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='InlineClassDescriptor']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override unsafe bool Equals (global::Java.Lang.Object? other)
		{
			const string __id = "equals.(Ljava/lang/Object;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null other is sent as a null reference, so equality, the null case included,
				// is decided by the Java equals.
				__args [0] = new global::Java.Interop.JniArgumentValue ((other == null) ? IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
				bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (other);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='InlineClassDescriptor']/method[@name='hashCode' and count(parameter)=0]"
		[global::Android.Runtime.Register ("hashCode", "()I", "")]
		public override unsafe int GetHashCode ()
		{
			const string __id = "hashCode.()I";
			try {
				// Taking the hash from Java too keeps GetHashCode paired with the Java equals that
				// Equals forwards to.
				int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/internal/InlineClassDescriptor", typeof (InlineClassDescriptor));
	}
}
