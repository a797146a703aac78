/*
 * Gives C# access to static Java helper functions of kotlinx.serialization.json. Each wrapper
 * turns its argument into a JNI value, calls one static Java method through the shared _members
 * table, and turns the Java result back into a managed value. Three overloads build a
 * JsonPrimitive from a boxed Boolean, a boxed Number or a string. The other wrappers read a
 * JsonPrimitive as a typed value, either as a plain primitive or as a nullable boxed Java object,
 * or view a JsonElement as an array, object, null element or primitive. Every wrapper ends in a
 * finally block that keeps its argument alive or releases it.
 */
namespace Kotlinx.Serialization.Json {
	/// <java-name>
	/// kotlinx/serialization/json/JsonElementKt
	/// </java-name>
	[global::Android.Runtime.Register ("kotlinx/serialization/json/JsonElementKt", DoNotGenerateAcw=true)]
	public sealed partial class JsonElementKt : global::Java.Lang.Object {

		/// <summary>
		/// Raw JNI reference to the Java class, read from _members rather than looked up again.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the binding runtime this class's member table. The two attributes hide it from
		/// editor completion and debugger views.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		/// <summary>
		/// Class handle the base Java.Lang.Object uses as the reference point for this binding
		/// type. It is the same handle that class_ref returns.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass. It is taken from _members, which was built with
		/// typeof(JsonElementKt).
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value tells the base constructor whether
		/// the new wrapper takes over that reference or leaves its lifetime with the caller.
		/// </summary>
		internal JsonElementKt (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once for the type from the JNI class name and the managed type. Every static call
		/// below finds its Java method through this table with a "name.descriptor" key, so a key
		/// must match the Java declaration exactly or the lookup fails when the method is first
		/// called.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =		new global::Android.Runtime.XAPeerMembers ("kotlinx/serialization/json/JsonElementKt", typeof (JsonElementKt));

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='JsonPrimitive' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[global::Android.Runtime.Register ("JsonPrimitive", "(Ljava/lang/Boolean;)Lkotlinx/serialization/json/JsonPrimitive;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonPrimitive JsonPrimitive (global::Java.Lang.Boolean? value)
		{
			// Boolean overload of the factory.
			try {
				// One stack slot, matching the single parameter in the descriptor. It lives only
				// for this call, so nothing needs freeing afterwards.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Boolean is sent as a zero handle, which Java receives as null. Otherwise
				// the wrapper's existing JNI handle is sent.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// The key is the Java method name, a dot, then its JNI descriptor: one
				// java.lang.Boolean in, a JsonPrimitive out.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("JsonPrimitive.(Ljava/lang/Boolean;)Lkotlinx/serialization/json/JsonPrimitive;", __args);
				// With TransferLocalRef, GetObject takes ownership of the local reference the call
				// returned and releases it. Without that, repeated calls would pile up local
				// references.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed Boolean reachable until Java has returned. Otherwise the GC
				// could finalize it and free the handle in args[0] while the call still uses it.
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='JsonPrimitive' and count(parameter)=1 and parameter[1][@type='java.lang.Number']]"
		[global::Android.Runtime.Register ("JsonPrimitive", "(Ljava/lang/Number;)Lkotlinx/serialization/json/JsonPrimitive;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonPrimitive JsonPrimitive (global::Java.Lang.Number? value)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The Number is cast to Java.Lang.Object only to read its Handle. Any Java numeric
				// box can be passed: for example, a Java.Lang.Integer holding 5 and a
				// Java.Lang.Double holding 5.0 both resolve to this overload.
				__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Same Java function name as the Boolean case. Only the parameter descriptor,
				// java.lang.Number, tells the two apart in the lookup key.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("JsonPrimitive.(Ljava/lang/Number;)Lkotlinx/serialization/json/JsonPrimitive;", __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether the call returns or throws.
				global::System.GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='JsonPrimitive' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("JsonPrimitive", "(Ljava/lang/String;)Lkotlinx/serialization/json/JsonPrimitive;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonPrimitive JsonPrimitive (string? value)
		{
			// The C# string is first copied into a new Java string, giving a local reference that
			// this method owns and must delete. A null string gives a zero handle, so Java
			// receives null.
			nint native_value = global::Android.Runtime.JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The raw handle is passed directly, since there is no managed wrapper to read it
				// from.
				__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("JsonPrimitive.(Ljava/lang/String;)Lkotlinx/serialization/json/JsonPrimitive;", __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletion replaces GC.KeepAlive here because this method created the Java string.
				// Because it sits in finally, the reference is freed even when the Java call
				// throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getBoolean' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getBoolean", "(Lkotlinx/serialization/json/JsonPrimitive;)Z", "")]
		public static unsafe bool GetBoolean (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The JsonPrimitive's handle, or zero for null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Z in the descriptor is a JNI boolean. InvokeBooleanMethod yields a plain bool,
				// so no wrapping or reference release follows.
				bool __result = _members.StaticMethods.InvokeBooleanMethod ("getBoolean.(Lkotlinx/serialization/json/JsonPrimitive;)Z", __args);
				return __result;
			} finally {
				// Holds the wrapper alive across the call.
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getBooleanOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getBooleanOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Boolean;", "")]
		public static unsafe global::Java.Lang.Boolean? GetBooleanOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// The return descriptor is java.lang.Boolean, a boxed object that may be null.
				// That is why the object form of the call is used instead of InvokeBooleanMethod.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getBooleanOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Boolean;", __args);
				// A zero result handle comes back as null. Any other result is a
				// Java.Lang.Boolean, which the caller unboxes, for example with BooleanValue().
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getContentOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getContentOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/String;", "")]
		public static unsafe string? GetContentOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Returns java.lang.String, so the result is turned into a C# string rather than
				// wrapped as a Java object.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getContentOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/String;", __args);
				// GetString copies the characters into a managed string and, with
				// TransferLocalRef, releases the local reference. A zero handle gives null.
				return global::Android.Runtime.JNIEnv.GetString (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getDouble' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getDouble", "(Lkotlinx/serialization/json/JsonPrimitive;)D", "")]
		public static unsafe double GetDouble (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// D in the descriptor is a JNI double, read through InvokeDoubleMethod straight
				// into a C# double.
				double __result = _members.StaticMethods.InvokeDoubleMethod ("getDouble.(Lkotlinx/serialization/json/JsonPrimitive;)D", __args);
				return __result;
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getDoubleOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getDoubleOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Double;", "")]
		public static unsafe global::Java.Lang.Double? GetDoubleOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Boxed java.lang.Double result, which may be null, hence the object call.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDoubleOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Double;", __args);
				// Unbox a non-null result with DoubleValue().
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getFloat' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getFloat", "(Lkotlinx/serialization/json/JsonPrimitive;)F", "")]
		public static unsafe float GetFloat (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// F is a 32-bit JNI float. The call is InvokeSingleMethod because System.Single is
				// the .NET name for float.
				float __result = _members.StaticMethods.InvokeSingleMethod ("getFloat.(Lkotlinx/serialization/json/JsonPrimitive;)F", __args);
				return __result;
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getFloatOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getFloatOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Float;", "")]
		public static unsafe global::Java.Lang.Float? GetFloatOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Boxed java.lang.Float, so the object call and a nullable wrapper replace the
				// float path used by GetFloat.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getFloatOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Float;", __args);
				// A non-null Java.Lang.Float unboxes through FloatValue().
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getInt' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getInt", "(Lkotlinx/serialization/json/JsonPrimitive;)I", "")]
		public static unsafe int GetInt (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				int __result = _members.StaticMethods.InvokeInt32Method ("getInt.(Lkotlinx/serialization/json/JsonPrimitive;)I", __args);
				return __result;
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getIntOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getIntOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Integer;", "")]
		public static unsafe global::Java.Lang.Integer? GetIntOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Boxed java.lang.Integer result; the descriptor says Integer, not Int.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getIntOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Integer;", __args);
				// A non-null result unboxes through IntValue().
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getJsonArray' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
		[global::Android.Runtime.Register ("getJsonArray", "(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonArray;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonArray GetJsonArray (global::Kotlinx.Serialization.Json.JsonElement? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The parameter is the general JsonElement rather than JsonPrimitive, so any
				// element kind can be passed here.
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Returns a JsonArray handle.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJsonArray.(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonArray;", __args);
				// Wrapped as JsonArray, owning the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonArray> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getJsonNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
		[global::Android.Runtime.Register ("getJsonNull", "(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonNull;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonNull GetJsonNull (global::Kotlinx.Serialization.Json.JsonElement? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Same JsonElement input as GetJsonArray, but the descriptor returns JsonNull.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJsonNull.(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonNull;", __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonNull> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getJsonObject' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
		[global::Android.Runtime.Register ("getJsonObject", "(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonObject;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonObject GetJsonObject (global::Kotlinx.Serialization.Json.JsonElement? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Returns JsonObject.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJsonObject.(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonObject;", __args);
				// The wrapper takes the local reference as in the other object-returning calls.
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonObject> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getJsonPrimitive' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonElement']]"
		[global::Android.Runtime.Register ("getJsonPrimitive", "(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonPrimitive;", "")]
		public static unsafe global::Kotlinx.Serialization.Json.JsonPrimitive GetJsonPrimitive (global::Kotlinx.Serialization.Json.JsonElement? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Takes a JsonElement and returns it typed as JsonPrimitive. This is the usual
				// step before the typed getters above, which all take a JsonPrimitive.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getJsonPrimitive.(Lkotlinx/serialization/json/JsonElement;)Lkotlinx/serialization/json/JsonPrimitive;", __args);
				return global::Java.Lang.Object.GetObject<global::Kotlinx.Serialization.Json.JsonPrimitive> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getLong' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getLong", "(Lkotlinx/serialization/json/JsonPrimitive;)J", "")]
		public static unsafe long GetLong (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// J is JNI's code for a 64-bit long, read through InvokeInt64Method into a C#
				// long.
				long __result = _members.StaticMethods.InvokeInt64Method ("getLong.(Lkotlinx/serialization/json/JsonPrimitive;)J", __args);
				return __result;
			} finally {
				global::System.GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='kotlinx.serialization.json']/class[@name='JsonElementKt']/method[@name='getLongOrNull' and count(parameter)=1 and parameter[1][@type='kotlinx.serialization.json.JsonPrimitive']]"
		[global::Android.Runtime.Register ("getLongOrNull", "(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Long;", "")]
		public static unsafe global::Java.Lang.Long? GetLongOrNull (global::Kotlinx.Serialization.Json.JsonPrimitive? obj)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? global::System.IntPtr.Zero : obj.Handle);
				// Boxed java.lang.Long result, which may be null.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getLongOrNull.(Lkotlinx/serialization/json/JsonPrimitive;)Ljava/lang/Long;", __args);
				// A non-null result unboxes through LongValue().
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Last use of the argument is after the call, so it stays reachable until Java
				// returns.
				global::System.GC.KeepAlive (obj);
			}
		}
	}
}
