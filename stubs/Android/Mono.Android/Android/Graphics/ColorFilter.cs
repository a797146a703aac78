// Stand-in for Mono.Android's Android.Graphics.ColorFilter and PorterDuffColorFilter (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Graphics {
	[Register ("android/graphics/ColorFilter", DoNotGenerateAcw = true)]
	public class ColorFilter : Java.Lang.Object {}

	/// <summary>Tints with one colour in the given blending mode; it keeps both.</summary>
	[Register ("android/graphics/PorterDuffColorFilter", DoNotGenerateAcw = true)]
	public class PorterDuffColorFilter : ColorFilter {
		public PorterDuffColorFilter (Color color, PorterDuff.Mode mode)
		{
			Color = color;
			Mode = mode;
		}

		public Color Color { get; }

		public PorterDuff.Mode Mode { get; }
	}
}
