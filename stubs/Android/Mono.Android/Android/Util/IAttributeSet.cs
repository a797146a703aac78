// Stand-in for Mono.Android's Android.Util.IAttributeSet, ComplexUnitType, TypedValue and DisplayMetrics (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Util {
	/// <summary>The attributes of one layout element.</summary>
	[Register ("android/util/AttributeSet", "", "Android.Util.IAttributeSetInvoker")]
	public interface IAttributeSet : IJavaObject {
		int AttributeCount { get; }

		string GetAttributeValue (string namespaceURI, string name);

		int GetIdAttributeResourceValue (int defaultValue);
	}

	public enum ComplexUnitType {
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	[Register ("android/util/TypedValue", DoNotGenerateAcw = true)]
	public class TypedValue : Java.Lang.Object {
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics) =>
			unit switch {
				ComplexUnitType.Dip or ComplexUnitType.Sp => value * metrics.Density,
				_ => value,
			};
	}

	/// <summary>The display's metrics; the stand-in has no screen, so they stay as set (density 1).</summary>
	[Register ("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
	public class DisplayMetrics : Java.Lang.Object {
		public float Density { get; set; } = 1f;

		public int WidthPixels { get; set; }

		public int HeightPixels { get; set; }
	}
}
