// Stand-in for Mono.Android's Java.Lang.Enum (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Java.Lang {
	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object {
		protected Enum () {}

		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
