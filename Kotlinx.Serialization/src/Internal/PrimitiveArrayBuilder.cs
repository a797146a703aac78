/*
 * Binds the abstract Java class PrimitiveArrayBuilder, which has one Java type parameter named
 * Array, to an abstract managed class whose only callable member is a public constructor.
 * PrimitiveArrayBuilderInvoker is the concrete type the runtime can use to wrap a Java object of
 * this class when no more specific managed binding exists, since an abstract class cannot be
 * instantiated. Both types map to the same Java class, but each has its own member table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PrimitiveArrayBuilder']"
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PrimitiveArrayBuilder", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"Array"})]
	public abstract class PrimitiveArrayBuilder : global::Java.Lang.Object {

		// JNI handle of the Java class, taken from _members.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps an existing Java reference; subclasses and the invoker use it.
		protected PrimitiveArrayBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.internal']/class[@name='PrimitiveArrayBuilder']/constructor[@name='PrimitiveArrayBuilder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PrimitiveArrayBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the Java side has already created this object and attached its
			// handle.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The runtime type selects the Java peer class for a managed subclass. The handle
				// is attached before FinishCreateInstance calls the Java no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Member table pairing the Java class with this abstract managed type.
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PrimitiveArrayBuilder", typeof (PrimitiveArrayBuilder));
	}

	/// <summary>
	/// Registered under the same Java class name, so a Java object of any subclass without its own
	/// binding can be wrapped as this concrete type.
	/// </summary>
	[global::Android.Runtime.Register ("kotlinx/serialization/internal/PrimitiveArrayBuilder", DoNotGenerateAcw=true)]
	internal class PrimitiveArrayBuilderInvoker : PrimitiveArrayBuilder {

		/// <summary>
		/// Wraps an existing reference; transfer decides whether the invoker takes ownership.
		/// </summary>
		public PrimitiveArrayBuilderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The invoker's own table names typeof(PrimitiveArrayBuilderInvoker), so ThresholdType
		/// reports the invoker rather than the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/internal/PrimitiveArrayBuilder", typeof (PrimitiveArrayBuilderInvoker));
	}
}
