// Stand-in for Mono.Android's Android.Graphics.Bitmap, BitmapFactory, Canvas, Paint, Path, PathEffect, DashPathEffect, PorterDuff, Rect, RectF, Shader and LinearGradient (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Android.Graphics {
	/// <summary>A bitmap keeps its size, density and, when decoded, the encoded bytes; nothing decodes pixels here.</summary>
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed class Bitmap : Java.Lang.Object {
		internal Bitmap (int width, int height, byte [] encoded)
		{
			Width = width;
			Height = height;
			Encoded = encoded;
		}

		public int Width { get; }

		public int Height { get; }

		/// <summary>
		/// Fixed at 160 here; on Android a new bitmap takes the device's screen density.
		/// </summary>
		public int Density { get; set; } = 160;

		internal byte [] Encoded { get; }

		/// <summary>
		/// Any size is accepted here, zero or negative included; on Android a width or height of
		/// zero or less throws IllegalArgumentException.
		/// </summary>
		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap (width, height, null);

		[Register ("android/graphics/Bitmap$Config", DoNotGenerateAcw = true)]
		public sealed class Config : Java.Lang.Object {
			public static Config Argb8888 { get; } = new Config ();
		}
	}

	[Register ("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
	public class BitmapFactory : Java.Lang.Object {
		/// <summary>Keeps the bytes as the bitmap's; no bytes give no bitmap, as on Android.</summary>
		public static Bitmap DecodeByteArray (byte [] data, int offset, int length, Options opts)
		{
			if (data == null || length <= 0)
				return null;
			var encoded = new byte [length];
			Array.Copy (data, offset, encoded, 0, length);
			// Any non-empty bytes give a bitmap of width and height 0 here; on Android the size
			// comes from the decoded image, and data that cannot be decoded gives null.
			return new Bitmap (0, 0, encoded);
		}

		public static Bitmap DecodeStream (System.IO.Stream stream)
		{
			using var ms = new System.IO.MemoryStream ();
			stream.CopyTo (ms);
			return DecodeByteArray (ms.ToArray (), 0, (int) ms.Length, null);
		}

		[Register ("android/graphics/BitmapFactory$Options", DoNotGenerateAcw = true)]
		public class Options : Java.Lang.Object {
			public bool InMutable { get; set; }
		}
	}

	/// <summary>A canvas over a bitmap: it keeps the bitmap's size and draws nothing.</summary>
	[Register ("android/graphics/Canvas", DoNotGenerateAcw = true)]
	public class Canvas : Java.Lang.Object {
		/// <summary>
		/// Any bitmap is accepted here; on Android a bitmap that is not mutable, such as one
		/// decoded without InMutable, makes this constructor throw IllegalStateException.
		/// </summary>
		public Canvas (Bitmap bitmap)
		{
			Width = bitmap?.Width ?? 0;
			Height = bitmap?.Height ?? 0;
		}

		public virtual int Width { get; }

		public virtual int Height { get; }

		public virtual void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) {}

		public virtual void DrawPath (Path path, Paint paint) {}

		public virtual void DrawText (string text, float x, float y, Paint paint) {}

		public virtual void DrawCircle (float cx, float cy, float radius, Paint paint) {}

		public virtual void DrawLine (float startX, float startY, float stopX, float stopY, Paint paint) {}
	}

	[Flags]
	public enum PaintFlags {
		AntiAlias = 1,
	}

	/// <summary>Keeps its colour, style, stroke, shader and text settings; text is not measured (width 0).</summary>
	[Register ("android/graphics/Paint", DoNotGenerateAcw = true)]
	public class Paint : Java.Lang.Object {
		public Paint () {}

		public Paint (PaintFlags flags) { AntiAlias = flags.HasFlag (PaintFlags.AntiAlias); }

		public virtual Color Color { get; set; }
		public virtual float StrokeWidth { get; set; }
		public virtual bool AntiAlias { get; set; }
		public virtual float TextSize { get; set; }
		public virtual Align TextAlign { get; set; }
		public virtual Style PaintStyle { get; private set; }
		public virtual Shader Shader { get; private set; }

		public virtual void SetStyle (Style style) => PaintStyle = style;

		public virtual Shader SetShader (Shader shader) => Shader = shader;

		public virtual PathEffect PathEffect { get; private set; }

		public virtual PathEffect SetPathEffect (PathEffect effect) => PathEffect = effect;

		public virtual float MeasureText (string text) => 0f;

		/// <summary>
		/// Leaves the bounds unchanged here; on Android they are filled with the text's measured
		/// extent.
		/// </summary>
		public virtual void GetTextBounds (string text, int start, int end, Rect bounds) {}

		[Register ("android/graphics/Paint$Style", DoNotGenerateAcw = true)]
		public sealed class Style : Java.Lang.Enum {
			public static Style Fill { get; } = new Style ();
			public static Style Stroke { get; } = new Style ();
		}

		[Register ("android/graphics/Paint$Align", DoNotGenerateAcw = true)]
		public sealed class Align : Java.Lang.Enum {
			public static Align Left { get; } = new Align ();
			public static Align Right { get; } = new Align ();
		}
	}

	/// <summary>A path; nothing is drawn, so its outline is not kept.</summary>
	[Register ("android/graphics/Path", DoNotGenerateAcw = true)]
	public class Path : Java.Lang.Object {
		public virtual void AddRoundRect (RectF rect, float [] radii, Direction dir) {}

		public virtual void MoveTo (float x, float y) {}

		public virtual void LineTo (float x, float y) {}

		[Register ("android/graphics/Path$Direction", DoNotGenerateAcw = true)]
		public sealed class Direction : Java.Lang.Enum {
			public static Direction Cw { get; } = new Direction ();
		}
	}

	[Register ("android/graphics/Rect", DoNotGenerateAcw = true)]
	public sealed class Rect : Java.Lang.Object {
		public Rect () {}

		public Rect (int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public void Set (int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Width () => Right - Left;

		public int Height () => Bottom - Top;
	}

	[Register ("android/graphics/RectF", DoNotGenerateAcw = true)]
	public class RectF : Java.Lang.Object {
		public RectF (float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
	}

	[Register ("android/graphics/Shader", DoNotGenerateAcw = true)]
	public class Shader : Java.Lang.Object {
		[Register ("android/graphics/Shader$TileMode", DoNotGenerateAcw = true)]
		public sealed class TileMode : Java.Lang.Enum {
			public static TileMode Clamp { get; } = new TileMode ();
		}
	}

	[Register ("android/graphics/LinearGradient", DoNotGenerateAcw = true)]
	public class LinearGradient : Shader {
		/// <summary>
		/// Neither the points nor the colours are kept here, so a paint using this shader records
		/// no gradient.
		/// </summary>
		public LinearGradient (float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile) {}
	}
}

namespace Android.Graphics {
	[Register ("android/graphics/PathEffect", DoNotGenerateAcw = true)]
	public class PathEffect : Java.Lang.Object {}

	/// <summary>Dashes of the given on and off lengths.</summary>
	[Register ("android/graphics/DashPathEffect", DoNotGenerateAcw = true)]
	public class DashPathEffect : PathEffect {
		public DashPathEffect (float [] intervals, float phase)
		{
			Intervals = intervals;
			Phase = phase;
		}

		public float [] Intervals { get; }

		public float Phase { get; }
	}

	[Register ("android/graphics/PorterDuff", DoNotGenerateAcw = true)]
	public class PorterDuff : Java.Lang.Object {
		[Register ("android/graphics/PorterDuff$Mode", DoNotGenerateAcw = true)]
		public sealed class Mode : Java.Lang.Enum {
			public static Mode SrcIn { get; } = new Mode ();

			public static Mode SrcAtop { get; } = new Mode ();
		}
	}
}
