/*
 * Gives .NET access to static functions of the Java class
 * kotlinx/serialization/modules/SerializersModuleKt: a getter for the empty module and the
 * two-module functions overwriteWith and plus. Each call passes the Java handles of the managed
 * modules, with null sent as a Java null, to a static JNI method found by name and signature. It
 * then wraps the returned reference as a SerializersModule and keeps the arguments alive until the
 * call returns. .NET code only wraps existing references through the internal constructor and
 * never creates this object itself.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Modules
{
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializersModuleKt']"
	[global::Android.Runtime.Register ("kotlinx/serialization/modules/SerializersModuleKt", DoNotGenerateAcw=true)]
	public sealed class SerializersModuleKt : global::Java.Lang.Object {
		/// <summary>
		/// Static member table through which all three static calls are made; also gives class_ref
		/// its class handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/modules/SerializersModuleKt", typeof (SerializersModuleKt));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps an existing Java reference; no public constructor exists.
		/// </summary>
		internal SerializersModuleKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializersModuleKt']/method[@name='getEmptySerializersModule' and count(parameter)=0]"
		public static unsafe SerializersModule EmptySerializersModule {
			[Register ("getEmptySerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "")]
			get
			{
				// No-argument static getter returning a SerializersModule.
				const string __id = "getEmptySerializersModule.()Lkotlinx/serialization/modules/SerializersModule;";
				
				// Passing null for the arguments matches the empty parameter list in the
				// signature; each read of the property makes a new JNI call.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializersModuleKt']/method[@name='overwriteWith' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.modules.SerializersModule'] and parameter[2][@type='kotlinx.serialization.modules.SerializersModule']]"
		[Register ("overwriteWith", "(Lkotlinx/serialization/modules/SerializersModule;Lkotlinx/serialization/modules/SerializersModule;)Lkotlinx/serialization/modules/SerializersModule;", "")]
		public static unsafe global::Kotlinx.Serialization.Modules.SerializersModule OverwriteWith (global::Kotlinx.Serialization.Modules.SerializersModule obj, global::Kotlinx.Serialization.Modules.SerializersModule other)
		{
			// Both parameters and the result are SerializersModule; the argument order is obj
			// first, then other.
			const string __id = "overwriteWith.(Lkotlinx/serialization/modules/SerializersModule;Lkotlinx/serialization/modules/SerializersModule;)Lkotlinx/serialization/modules/SerializersModule;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null modules reach Java as null. Non-null ones pass their existing handles, so
				// no local references are created or deleted here.
				__args [0] = new JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
				// Static call, so no instance is involved; the result's local reference goes to
				// the wrapper through TransferLocalRef.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
				global::System.GC.KeepAlive (other);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.modules']/class[@name='SerializersModuleKt']/method[@name='plus' and count(parameter)=2 and parameter[1][@type='kotlinx.serialization.modules.SerializersModule'] and parameter[2][@type='kotlinx.serialization.modules.SerializersModule']]"
		[Register ("plus", "(Lkotlinx/serialization/modules/SerializersModule;Lkotlinx/serialization/modules/SerializersModule;)Lkotlinx/serialization/modules/SerializersModule;", "")]
		public static unsafe global::Kotlinx.Serialization.Modules.SerializersModule Plus (global::Kotlinx.Serialization.Modules.SerializersModule obj, global::Kotlinx.Serialization.Modules.SerializersModule other)
		{
			// Same descriptor shape as overwriteWith; only the Java method name differs, and that
			// name alone selects the Java function that runs.
			const string __id = "plus.(Lkotlinx/serialization/modules/SerializersModule;Lkotlinx/serialization/modules/SerializersModule;)Lkotlinx/serialization/modules/SerializersModule;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue ((other == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) other).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The combined module returned by Java is wrapped as a managed SerializersModule
				// that owns the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both argument wrappers reachable until the static call has returned, so
				// their handles stay valid during it.
				global::System.GC.KeepAlive (obj);
				global::System.GC.KeepAlive (other);
			}
		}

	}
}
