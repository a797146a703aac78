/*
 * Binds the abstract Java JsonPrimitive so .NET code can read primitives that come from Java and
 * also subclass it. When Java calls getContent or isString on a managed subclass, the call arrives
 * at the static n_GetContent or n_IsString callback. The runtime finds that callback by the
 * handler name given in the Register attributes, and it unwraps the Java receiver and reads the
 * matching managed property. The public constructor creates a Java peer only when the wrapper has
 * no handle yet. The nested Companion wraps the Java companion object, which hands out a
 * serializer.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0618 // Member or type is obsolete
#pragma warning disable CA1416 // This call site is reachable on all platforms
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']"
	[Register ("kotlinx/serialization/json/JsonPrimitive", DoNotGenerateAcw=true)]
	public abstract partial class JsonPrimitive : global::Kotlinx.Serialization.Json.JsonElement {

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/field[@name='Companion']"
		[Register ("Companion")]
		public static global::Kotlinx.Serialization.Json.JsonPrimitive.Companion JsonPrimitiveCompanionMember {
			get {
				// Reads the static Companion field, keyed by name and JNI type, and wraps the
				// returned object; nothing is cached, so each access does a JNI field read.
				const string __id = "Companion.Lkotlinx/serialization/json/JsonPrimitive$Companion;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive.Companion> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so subclasses such as JsonPrimitiveInvoker can wrap an existing Java reference
		/// without creating a new Java object.
		/// </summary>
		protected JsonPrimitive (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Resolves members on the Java JsonPrimitive class; the nested Companion keeps its own
		/// table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonPrimitive", typeof (global::Kotlinx.Serialization.Json.JsonPrimitive));
		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/method[@name='getContent' and count(parameter)=0]"
		public abstract string? Content {
			// The third Register argument names GetGetContentHandler below, which is how a Java
			// call to getContent on a managed subclass reaches this property.
			[Register ("getContent", "()Ljava/lang/String;", "GetGetContentHandler")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/method[@name='isString' and count(parameter)=0]"
		public abstract bool IsString {
			// Routed the same way as Content, through GetIsStringHandler.
			[Register ("isString", "()Z", "GetIsStringHandler")]
			get;
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/constructor[@name='JsonPrimitive' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
		[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe JsonPrimitive (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// created the instance. Creating another would give one wrapper two Java peers, so the
			// constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
				// StartCreateInstance makes the Java object for the runtime type from GetType.
				// SetHandle attaches it to this wrapper before FinishCreateInstance completes
				// construction, so these three steps must stay in this order.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps the marker wrapper alive until the Java constructor has used its handle.
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

		/// <summary>
		/// Holds the JNI delegate for getContent; it is built on the first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_getContent;
#pragma warning disable CS0169
		static Delegate GetGetContentHandler ()
		{
			// Wraps n_GetContent with JNINativeWrapper.CreateDelegate, which makes it callable
			// from Java; the result is stored so later requests skip this step.
			if (cb_getContent == null)
				cb_getContent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContent);
			return cb_getContent;
		}

		static IntPtr n_GetContent (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the receiver reference belongs to the JNI caller; the existing
			// managed peer is looked up, not taken over.
			global::Kotlinx.Serialization.Json.JsonPrimitive __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new Java string local reference, which JNI releases when the native call
			// returns to Java, so it is not deleted here.
			return JNIEnv.NewString (__this.Content);
		}
#pragma warning restore CS0169

		static Delegate? cb_isString;
#pragma warning disable CS0169
		static Delegate GetIsStringHandler ()
		{
			// Same lazy caching as for getContent, with the delegate typed for a boolean result.
			if (cb_isString == null)
				cb_isString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsString);
			return cb_isString;
		}

		static bool n_IsString (IntPtr jnienv, IntPtr native__this)
		{
			global::Kotlinx.Serialization.Json.JsonPrimitive __this = global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches virtually, so a managed subclass's override of IsString supplies the
			// answer Java receives.
			return __this.IsString;
		}
#pragma warning restore CS0169

		// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/class[@name='Companion']"
		[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonPrimitive$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Class handle for JsonPrimitive$Companion, taken from this nested type's own table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2026", Justification = "It is expected the binding will match the version used.")]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java companion, such as the one returned by
			/// JsonPrimitiveCompanionMember.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Kept separate from the outer table because the companion is its own Java class,
			/// named in the $ nested-class form.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("kotlinx/serialization/json/JsonPrimitive$Companion", typeof (global::Kotlinx.Serialization.Json.JsonPrimitive.Companion));
			// Metadata.xml XPath constructor reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/class[@name='Companion']/constructor[@name='JsonPrimitive.Companion' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.internal.DefaultConstructorMarker']]"
			[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
			public unsafe Companion (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same early return as the outer constructor when a Java peer already exists.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
					// Same three steps as the outer constructor: create the Java object, attach
					// its handle, then finish construction.
					global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (_constructor_marker);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonPrimitive']/class[@name='Companion']/method[@name='serializer' and count(parameter)=0]"
			[global::Android.Runtime.Register ("serializer", "()Lkotlinx/serialization/KSerializer;", "")]
			public unsafe global::Kotlinx.Serialization.IKSerializer Serializer ()
			{
				try {
					// Non-virtual call to serializer on the companion; the Java KSerializer it
					// returns is wrapped as IKSerializer and takes ownership of the local
					// reference.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("serializer.()Lkotlinx/serialization/KSerializer;", this, null);
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.IKSerializer> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
#pragma warning restore CA1416
#pragma warning restore CS0618
