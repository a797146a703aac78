// Stand-in for Mono.Android's Android.Runtime.JavaDictionary, JavaList, JavaSet and JavaArray marshalling helpers (Android host; see README "Stand-ins").
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime {
	/// <summary>Converts between .NET collections and Java ones; without a Java VM only null converts.</summary>
	public class JavaDictionary {
		internal static NotSupportedException NoJava (string member) => JniPeerMembers.NoJava ("java/util/HashMap", member);

		/// <summary>
		/// Mono.Android wraps a non-zero handle in a Java-backed dictionary, but this stub throws
		/// NotSupportedException for any handle but zero and ignores the ownership argument.
		/// </summary>
		public static IDictionary FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw NoJava (nameof (FromJniHandle));
		public static IntPtr ToLocalJniHandle (IDictionary dictionary) => dictionary == null ? IntPtr.Zero : throw NoJava (nameof (ToLocalJniHandle));
	}

	public class JavaDictionary<K, V> : JavaDictionary {
		public static new IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw NoJava (nameof (FromJniHandle));
		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary) => dictionary == null ? IntPtr.Zero : throw NoJava (nameof (ToLocalJniHandle));
	}

	/// <summary>
	/// Here JavaList holds only these conversions, while Mono.Android's is itself a Java-backed
	/// IList.
	/// </summary>
	public class JavaList<T> {
		static NotSupportedException NoJava (string member) => JniPeerMembers.NoJava ("java/util/ArrayList", member);

		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw NoJava (nameof (FromJniHandle));
		public static IntPtr ToLocalJniHandle (IList<T> items) => items == null ? IntPtr.Zero : throw NoJava (nameof (ToLocalJniHandle));
	}

	public class JavaSet<T> {
		static NotSupportedException NoJava (string member) => JniPeerMembers.NoJava ("java/util/HashSet", member);

		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw NoJava (nameof (FromJniHandle));
		public static IntPtr ToLocalJniHandle (ICollection<T> items) => items == null ? IntPtr.Zero : throw NoJava (nameof (ToLocalJniHandle));
	}

	public class JavaArray<T> {
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			handle == IntPtr.Zero ? null : throw JniPeerMembers.NoJava ("java array", nameof (FromJniHandle));
	}
}
