// Stand-in for Mono.Android's Java.Lang boxed values Number, Boolean, Integer, Long, Float, Double (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Java.Lang {
	[Register ("java/lang/Number", DoNotGenerateAcw = true)]
	public abstract class Number : Object {}

	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed class Boolean : Object {
		/// <summary>
		/// Only False exists here, and it carries no value, while Java's Boolean also has True and
		/// booleanValue.
		/// </summary>
		public static readonly Boolean False = new Boolean ();

		Boolean () {}
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Number {
		readonly int value;

		public Integer (int value) { this.value = value; }

		public int IntValue () => value;

		public override string ToString () => value.ToString ();
	}

	[Register ("java/lang/Long", DoNotGenerateAcw = true)]
	public sealed class Long : Number {}

	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed class Float : Number {}

	[Register ("java/lang/Double", DoNotGenerateAcw = true)]
	public sealed class Double : Number {}
}
