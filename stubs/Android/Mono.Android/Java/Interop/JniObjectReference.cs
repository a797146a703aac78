// Stand-in for Java.Interop's JniObjectReference (Android host; see README "Stand-ins").
using System;

namespace Java.Interop {
	/// <summary>A reference to a Java object; it only carries the handle it was made with.</summary>
	public struct JniObjectReference {
		public JniObjectReference (IntPtr handle) { Handle = handle; }

		public IntPtr Handle { get; }
	}
}
