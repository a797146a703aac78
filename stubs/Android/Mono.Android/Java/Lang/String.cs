// Stand-in for Mono.Android's Java.Lang.String, Math and Thread (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Java.Lang {
	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed class String : Object, ICharSequence {
		readonly string value;

		public String (string value) { this.value = value; }

		public override string ToString () => value;
	}

	[Register ("java/lang/Math", DoNotGenerateAcw = true)]
	public sealed class Math : Object {
		public static float Abs (float a) => global::System.Math.Abs (a);
	}

	/// <summary>Java threads' default handler of uncaught throwables, as the code sets it.</summary>
	[Register ("java/lang/Thread", DoNotGenerateAcw = true)]
	public class Thread : Object {
		public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }

		[Register ("java/lang/Thread$UncaughtExceptionHandler", "", "Java.Lang.Thread/IUncaughtExceptionHandlerInvoker")]
		public interface IUncaughtExceptionHandler : Android.Runtime.IJavaObject {
			void UncaughtException (Thread t, Throwable e);
		}
	}
}
