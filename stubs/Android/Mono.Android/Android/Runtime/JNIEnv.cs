// Stand-in for Mono.Android's Android.Runtime.JNIEnv (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.Threading;
using Java.Interop;

namespace Android.Runtime {
	/// <summary>
	/// The JNI helpers the bindings call. Strings and arrays handed to "Java" are kept in a local
	/// reference table and given back by handle; a null/zero handle maps as on the device. What
	/// needs a Java VM throws NotSupportedException naming the helper.
	/// </summary>
	public static unsafe class JNIEnv {
		static readonly Dictionary<IntPtr, object> localRefs = new Dictionary<IntPtr, object> ();
		static long lastRef;

		static NotSupportedException NoJava (string member) => JniPeerMembers.NoJava ("JNIEnv", member);

		/// <summary>
		/// Handles here are counter values used as table keys rather than JNI references; a value
		/// stays in the table until DeleteLocalRef or a TransferLocalRef read removes it.
		/// </summary>
		static IntPtr Keep (object value)
		{
			var handle = (IntPtr) Interlocked.Increment (ref lastRef);
			lock (localRefs)
				localRefs [handle] = value;
			return handle;
		}

		static object Kept (IntPtr handle, string member)
		{
			lock (localRefs)
				return localRefs.TryGetValue (handle, out var value) ? value : throw NoJava (member);
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
		public static void DeleteLocalRef (IntPtr handle) { lock (localRefs) localRefs.Remove (handle); }
		/// <summary>
		/// Does nothing here; on a device it releases the global reference.
		/// </summary>
		public static void DeleteGlobalRef (IntPtr handle) {}
		public static IntPtr NewGlobalRef (IntPtr handle) => handle == IntPtr.Zero ? IntPtr.Zero : throw NoJava (nameof (NewGlobalRef));

		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : Keep (text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			var text = (string) Kept (value, nameof (GetString));
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return text;
		}

		public static IntPtr NewArray<T> (T [] array) => array == null ? IntPtr.Zero : Keep (array.Clone ());
		public static void CopyArray<T> (IntPtr src, T [] dest) => Array.Copy ((Array) Kept (src, nameof (CopyArray)), dest, dest.Length);
		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => array_ptr == IntPtr.Zero ? null : throw NoJava (nameof (GetArray));

		public static IntPtr GetObjectClass (IntPtr jobject) => throw NoJava (nameof (GetObjectClass));
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => throw NoJava (nameof (IsInstanceOf));
		public static string GetClassNameFromInstance (IntPtr jobject) => throw NoJava (nameof (GetClassNameFromInstance));
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => throw NoJava ($"GetMethodID({name}{signature})");
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => throw NoJava (nameof (CallVoidMethod));
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoJava (nameof (CallVoidMethod));
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoJava (nameof (CallObjectMethod));
	}
}
