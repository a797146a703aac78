/*
 * Binds a JVM enum whose constants are exposed through four static properties, each constant
 * carrying begin and end characters as instance fields. Constants are read from the JVM static
 * fields on every access and wrapped as managed peers; Begin and End read and write the Java
 * fields of whichever constant they are called on. ValueOf looks a constant up by name and Values
 * returns the constants as a managed array, both through static JNI calls on the shared _members
 * table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Kotlinx.Serialization.Json.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']"
	[global::Android.Runtime.Register ("kotlinx/serialization/json/internal/WriteMode", DoNotGenerateAcw=true)]
	public sealed class WriteMode : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='begin']"
		[global::Android.Runtime.Register ("begin")]
		public char Begin {
			get {
				// The field key is the Java name, a dot, then the JNI type; C marks a 16-bit char.
				const string __id = "begin.C";
				// Reads the field afresh on every access, so a change made on the JVM side is seen
				// at once.
				var __rm = _members.InstanceFields.GetCharValue (__id, this);
					return __rm;
			}
			set {
				const string __id = "begin.C";
				try {
					// Java enum constants are single shared objects, so this write changes the
					// character for every user of that constant in the process, Kotlin code
					// included.
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='end']"
		[global::Android.Runtime.Register ("end")]
		public char End {
			get {
				const string __id = "end.C";
				var __rm = _members.InstanceFields.GetCharValue (__id, this);
					return __rm;
			}
			set {
				const string __id = "end.C";
				try {
					// Same rule as Begin: the write lands on the one shared constant.
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='LIST']"
		[global::Android.Runtime.Register ("LIST")]
		public static global::Kotlinx.Serialization.Json.Internal.WriteMode List {
			get {
				const string __id = "LIST.Lkotlinx/serialization/json/internal/WriteMode;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// GetObjectValue returns a local reference that TransferLocalRef lets the wrapper
				// take over; the ! only silences the nullable warning, and nothing checks for null
				// at run time.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.WriteMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='MAP']"
		[global::Android.Runtime.Register ("MAP")]
		public static global::Kotlinx.Serialization.Json.Internal.WriteMode Map {
			get {
				const string __id = "MAP.Lkotlinx/serialization/json/internal/WriteMode;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.WriteMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='OBJ']"
		[global::Android.Runtime.Register ("OBJ")]
		public static global::Kotlinx.Serialization.Json.Internal.WriteMode Obj {
			get {
				const string __id = "OBJ.Lkotlinx/serialization/json/internal/WriteMode;";
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.WriteMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/field[@name='POLY_OBJ']"
		[global::Android.Runtime.Register ("POLY_OBJ")]
		public static global::Kotlinx.Serialization.Json.Internal.WriteMode PolyObj {
			get {
				const string __id = "POLY_OBJ.Lkotlinx/serialization/json/internal/WriteMode;";
				// Same pattern as List; each read goes back to the JVM static field rather than
				// keeping a cached wrapper here.
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.Internal.WriteMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Declared after the static properties, yet static field initializers run before any
		/// static member is first used, so those getters always find it set.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("kotlinx/serialization/json/internal/WriteMode", typeof (WriteMode));

		internal static new IntPtr class_ref {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1806:Do not ignore method results", Justification = "Removing that line would break builds. "), global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1807:Avoid unused local variables", Justification = "Removing that line would break builds. ")]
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

		/// <summary>
		/// Used when the runtime wraps an existing constant; C# code cannot create new enum
		/// constants.
		/// </summary>
		internal WriteMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lkotlinx/serialization/json/internal/WriteMode;", "")]
		public static unsafe global::Java.Lang.Enum? ValueOf (string? value)
		{
			// Turns value into a JNI local reference, deleted in the finally block even when
			// valueOf throws.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				// An unknown name makes the JVM valueOf throw, which surfaces here as a Java
				// exception rather than a null result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lkotlinx/serialization/json/internal/WriteMode;", __args);
				// The result is typed as Java.Lang.Enum rather than WriteMode, so callers must
				// cast; for example ValueOf("MAP") returns the same constant as Map, wrapped as
				// Enum.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Enum> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json.internal']/class[@name='WriteMode']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lkotlinx/serialization/json/internal/WriteMode;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.Internal.WriteMode[] Values ()
		{
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lkotlinx/serialization/json/internal/WriteMode;", null);
				// GetArray converts the Java array element by element into WriteMode wrappers and
				// releases the array's local reference.
				return (global::Kotlinx.Serialization.Json.Internal.WriteMode[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Kotlinx.Serialization.Json.Internal.WriteMode));
			} finally {
			}
		}
	}
}
