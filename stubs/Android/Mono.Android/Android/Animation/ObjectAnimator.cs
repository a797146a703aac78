// Stand-in for Mono.Android's Android.Animation.ObjectAnimator and PropertyValuesHolder (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Animation {
	/// <summary>An animator of a target's properties; it keeps its target and values, and no frames run here.</summary>
	[Register ("android/animation/ObjectAnimator", DoNotGenerateAcw = true)]
	public sealed class ObjectAnimator : ValueAnimator {
		ObjectAnimator (Java.Lang.Object target, PropertyValuesHolder [] values) : base (new Java.Lang.Object [0])
		{
			Target = target;
			Values = values;
		}

		public static ObjectAnimator OfPropertyValuesHolder (Java.Lang.Object target, params PropertyValuesHolder [] values) =>
			new ObjectAnimator (target, values);

		public Java.Lang.Object Target { get; }

		public PropertyValuesHolder [] Values { get; }
	}

	[Register ("android/animation/PropertyValuesHolder", DoNotGenerateAcw = true)]
	public class PropertyValuesHolder : Java.Lang.Object {
		PropertyValuesHolder (string propertyName, float [] values)
		{
			PropertyName = propertyName;
			FloatValues = values;
		}

		public static PropertyValuesHolder OfFloat (string propertyName, params float [] values) => new PropertyValuesHolder (propertyName, values);

		public string PropertyName { get; }

		public float [] FloatValues { get; }
	}
}
