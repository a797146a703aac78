// Stand-in for Mono.Android's Android.Graphics.Color, Typeface and TypefaceStyle (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Graphics {
	/// <summary>An ARGB colour, as Android packs it in one int.</summary>
	public struct Color {
		readonly int argb;

		public Color (int argb) { this.argb = argb; }

		public Color (int r, int g, int b, int a) : this (unchecked ((a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff))) {}

		public byte A => (byte) (argb >> 24);
		public byte R => (byte) (argb >> 16);
		public byte G => (byte) (argb >> 8);
		public byte B => (byte) argb;

		public int ToArgb () => argb;

		public static implicit operator int (Color color) => color.argb;

		public static Color Black => new Color (unchecked ((int) 0xff000000));
		public static Color White => new Color (unchecked ((int) 0xffffffff));
		public static Color DarkRed => new Color (unchecked ((int) 0xff8b0000));
		public static Color Transparent => new Color (0);
	}

	[Register ("android/graphics/Typeface", DoNotGenerateAcw = true)]
	public class Typeface : Java.Lang.Object {}

	public enum TypefaceStyle {
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}
}
