/*
 * Lets managed code read and change the options of a Java JsonBuilder, the mutable object that
 * holds JSON settings. Each property is a getter/setter pair that calls the matching Java accessor
 * through the shared _members table. No value is stored on the managed side, so every read shows
 * the Java object's current state, including changes made from Java. Boolean options cross JNI
 * directly, string options are copied into temporary Java strings, and the serializers module
 * travels as an object handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json {

	/// <summary>
	///     <para>DSL Builder for <c>Json()</c> top-level function. </para>
	/// </summary>
	/// <java-name>
	///     kotlinx/serialization/json/JsonBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonBuilder", DoNotGenerateAcw=true)]
	public sealed partial class JsonBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the bound Java class, taken from the shared table.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the Java.Lang.Object base the same peer-member table that every accessor below
		/// uses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// binds, for use by the Java.Lang.Object base.
		/// </summary>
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
		/// The constructor shown only wraps an existing Java reference, so builders come into
		/// managed code from Java rather than being created here. transfer sets who releases that
		/// reference.
		/// </summary>
		internal JsonBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Resolved once per type. Each accessor looks up its Java method here by a
		/// "name.signature" key such as "getPrettyPrint.()Z".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/JsonBuilder", typeof (JsonBuilder));

		/// <summary>
		/// Reads and writes the Java option directly. A value set here and read back matches only
		/// because both calls reach the same Java object, not a managed copy.
		/// </summary>
		public unsafe bool AllowSpecialFloatingPointValues {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getAllowSpecialFloatingPointValues' and count(parameter)=0]"
			[Register ("getAllowSpecialFloatingPointValues", "()Z", "")]
			get {
				try {
					// A nonvirtual call runs the Java method of exactly this class, which fits the
					// sealed managed wrapper. No arguments are passed, hence null.
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getAllowSpecialFloatingPointValues.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setAllowSpecialFloatingPointValues' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAllowSpecialFloatingPointValues", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The C# bool is passed as the single JNI boolean argument required by the
					// (Z)V setter signature.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setAllowSpecialFloatingPointValues.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Follows the same get/set pattern as the other boolean options: one JNI call per read or
		/// write, with nothing buffered.
		/// </summary>
		public unsafe bool AllowStructuredMapKeys {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getAllowStructuredMapKeys' and count(parameter)=0]"
			[Register ("getAllowStructuredMapKeys", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getAllowStructuredMapKeys.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setAllowStructuredMapKeys' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAllowStructuredMapKeys", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setAllowStructuredMapKeys.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// String option. The getter converts the Java string returned by getClassDiscriminator,
		/// and the setter copies the managed string into a new Java string for
		/// setClassDiscriminator.
		/// </summary>
		public unsafe string ClassDiscriminator {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getClassDiscriminator' and count(parameter)=0]"
			[Register ("getClassDiscriminator", "()Ljava/lang/String;", "")]
			get {
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getClassDiscriminator.()Ljava/lang/String;", this, null);
					// GetString with TransferLocalRef builds the managed string and releases the
					// local reference, so repeated reads do not accumulate JNI local references.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setClassDiscriminator' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClassDiscriminator", "(Ljava/lang/String;)V", "")]
			set {
				// The Java copy is created before the try, so the finally block runs only once a
				// reference exists to delete.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setClassDiscriminator.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Releases the temporary local reference after the call. If Java stores the
					// string, its own reference keeps the string alive.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Boolean option backed by getCoerceInputValues and setCoerceInputValues; its effect is
		/// decided entirely by the Java builder.
		/// </summary>
		public unsafe bool CoerceInputValues {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getCoerceInputValues' and count(parameter)=0]"
			[Register ("getCoerceInputValues", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getCoerceInputValues.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setCoerceInputValues' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setCoerceInputValues", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setCoerceInputValues.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Forwards to getEncodeDefaults and setEncodeDefaults; the wrapper applies no validation
		/// or default of its own.
		/// </summary>
		public unsafe bool EncodeDefaults {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getEncodeDefaults' and count(parameter)=0]"
			[Register ("getEncodeDefaults", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getEncodeDefaults.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setEncodeDefaults' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setEncodeDefaults", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setEncodeDefaults.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each get or set is one JNI round trip, so code that reads this in a loop pays for the
		/// crossing on every read.
		/// </summary>
		public unsafe bool ExplicitNulls {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getExplicitNulls' and count(parameter)=0]"
			[Register ("getExplicitNulls", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getExplicitNulls.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setExplicitNulls' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setExplicitNulls", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setExplicitNulls.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Maps straight to getIgnoreUnknownKeys and setIgnoreUnknownKeys, with signatures ()Z and
		/// (Z)V.
		/// </summary>
		public unsafe bool IgnoreUnknownKeys {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getIgnoreUnknownKeys' and count(parameter)=0]"
			[Register ("getIgnoreUnknownKeys", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getIgnoreUnknownKeys.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setIgnoreUnknownKeys' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setIgnoreUnknownKeys", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setIgnoreUnknownKeys.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The managed name drops the Java prefix: the getter calls isLenient and the setter calls
		/// setLenient.
		/// </summary>
		public unsafe bool Lenient {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='isLenient' and count(parameter)=0]"
			[Register ("isLenient", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("isLenient.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setLenient' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLenient", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setLenient.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Toggles the Java pretty-print flag. PrettyPrintIndent below is a separate string option,
		/// read and written independently of this flag.
		/// </summary>
		public unsafe bool PrettyPrint {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getPrettyPrint' and count(parameter)=0]"
			[Register ("getPrettyPrint", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getPrettyPrint.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setPrettyPrint' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setPrettyPrint", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPrettyPrint.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Uses the same string handling as ClassDiscriminator: a converted copy on read, and a
		/// temporary Java string on write.
		/// </summary>
		public unsafe string PrettyPrintIndent {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getPrettyPrintIndent' and count(parameter)=0]"
			[Register ("getPrettyPrintIndent", "()Ljava/lang/String;", "")]
			get {
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getPrettyPrintIndent.()Ljava/lang/String;", this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setPrettyPrintIndent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPrettyPrintIndent", "(Ljava/lang/String;)V", "")]
			set {
				// Creates the temporary Java string whose local reference is freed in the finally
				// block below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPrettyPrintIndent.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Object-valued option. The getter wraps the Java SerializersModule as a managed peer, and
		/// the setter passes the peer's JNI handle.
		/// </summary>
		public unsafe global::Kotlinx.Serialization.Modules.SerializersModule SerializersModule {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getSerializersModule' and count(parameter)=0]"
			[Register ("getSerializersModule", "()Lkotlinx/serialization/modules/SerializersModule;", "")]
			get {
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("getSerializersModule.()Lkotlinx/serialization/modules/SerializersModule;", this, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// releases it after finding or creating the managed peer.
					return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Modules.SerializersModule> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setSerializersModule' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.modules.SerializersModule']]"
			[Register ("setSerializersModule", "(Lkotlinx/serialization/modules/SerializersModule;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null module is passed as a Java null; otherwise the peer's existing handle
					// is used and no new Java object is created.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setSerializersModule.(Lkotlinx/serialization/modules/SerializersModule;)V", this, __args);
				} finally {
					// Keeps the module peer reachable until the setter call has finished with its
					// handle.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Boolean option forwarded to getUseAlternativeNames and setUseAlternativeNames.
		/// </summary>
		public unsafe bool UseAlternativeNames {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getUseAlternativeNames' and count(parameter)=0]"
			[Register ("getUseAlternativeNames", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getUseAlternativeNames.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setUseAlternativeNames' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUseAlternativeNames", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setUseAlternativeNames.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Follows the same boolean pattern. The finally blocks in these accessors are empty
		/// because a bool argument needs no JNI cleanup.
		/// </summary>
		public unsafe bool UseArrayPolymorphism {
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='getUseArrayPolymorphism' and count(parameter)=0]"
			[Register ("getUseArrayPolymorphism", "()Z", "")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getUseArrayPolymorphism.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonBuilder']/method[@name='setUseArrayPolymorphism' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUseArrayPolymorphism", "(Z)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setUseArrayPolymorphism.(Z)V", this, __args);
				} finally {
				}
			}
		}
	}
}
