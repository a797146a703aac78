// Stand-in for Mono.Android's Java.Lang.Class and Java.Lang.Void (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Java.Lang {
	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed class Class : Object {
		Class (System.Type type) { Type = type; }

		internal System.Type Type { get; }

		public static Class FromType (System.Type type) => new Class (type);
	}

	[Register ("java/lang/Void", DoNotGenerateAcw = true)]
	public sealed class Void : Object {}
}
