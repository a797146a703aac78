// Stand-in for Mono.Android's Android.Graphics.Drawables.Drawable, BitmapDrawable, ColorDrawable, VectorDrawable, DrawableWrapper and Icon (Android host; see README "Stand-ins").
using System.IO;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables {
	/// <summary>A drawable keeps its bounds and draws nothing.</summary>
	[Register ("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
	public abstract class Drawable : Java.Lang.Object {
		public virtual int IntrinsicWidth => -1;

		public virtual int IntrinsicHeight => -1;

		public virtual Rect Bounds { get; set; } = new Rect ();

		public virtual void Draw (Canvas canvas) {}

		/// <summary>The stream's bytes as a bitmap drawable; an empty stream gives none.</summary>
		public static Drawable CreateFromStream (Stream inputStream, string srcName)
		{
			using var ms = new MemoryStream ();
			inputStream.CopyTo (ms);
			var bitmap = BitmapFactory.DecodeByteArray (ms.ToArray (), 0, (int) ms.Length, null);
			return bitmap != null ? new BitmapDrawable (null, bitmap) : null;
		}
	}

	[Register ("android/graphics/drawable/BitmapDrawable", DoNotGenerateAcw = true)]
	public class BitmapDrawable : Drawable {
		public BitmapDrawable (Resources res, Bitmap bitmap) { Bitmap = bitmap; }

		public Bitmap Bitmap { get; }

		public override int IntrinsicWidth => Bitmap?.Width ?? -1;

		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
	}

	[Register ("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
	public class ColorDrawable : Drawable {
		public ColorDrawable (Color color) { Color = color; }

		public virtual Color Color { get; set; }
	}

	[Register ("android/graphics/drawable/VectorDrawable", DoNotGenerateAcw = true)]
	public class VectorDrawable : Drawable {}

	/// <summary>Wraps another drawable, whose size it gives back.</summary>
	[Register ("android/graphics/drawable/DrawableWrapper", DoNotGenerateAcw = true)]
	public class DrawableWrapper : Drawable {
		public DrawableWrapper (Drawable drawable) { Drawable = drawable; }

		public virtual Drawable Drawable { get; set; }

		public override int IntrinsicWidth => Drawable?.IntrinsicWidth ?? -1;

		public override int IntrinsicHeight => Drawable?.IntrinsicHeight ?? -1;
	}
}

namespace Android.Graphics.Drawables {
	/// <summary>An icon from one of the app's drawable resources.</summary>
	[Register ("android/graphics/drawable/Icon", DoNotGenerateAcw = true)]
	public sealed class Icon : Java.Lang.Object {
		Icon (int resId) { ResId = resId; }

		public int ResId { get; }

		public static Icon CreateWithResource (Android.Content.Context context, int resId) => new Icon (resId);
	}
}
