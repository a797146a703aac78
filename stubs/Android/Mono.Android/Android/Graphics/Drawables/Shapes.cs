// Stand-in for Mono.Android's Android.Graphics.Drawables.GradientDrawable and LayerDrawable (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.Graphics.Drawables {
	/// <summary>A shape: it keeps its fill, stroke and corner radius.</summary>
	[Register ("android/graphics/drawable/GradientDrawable", DoNotGenerateAcw = true)]
	public class GradientDrawable : Drawable {
		public virtual Color Color { get; private set; }

		public virtual int StrokeWidth { get; private set; }

		public virtual Color StrokeColor { get; private set; }

		public virtual float CornerRadius { get; private set; }

		public virtual void SetColor (Color argb) => Color = argb;

		public virtual void SetStroke (int width, Color color)
		{
			StrokeWidth = width;
			StrokeColor = color;
		}

		public virtual void SetCornerRadius (float radius) => CornerRadius = radius;
	}

	/// <summary>Drawables stacked in layers, each with its insets.</summary>
	[Register ("android/graphics/drawable/LayerDrawable", DoNotGenerateAcw = true)]
	public class LayerDrawable : Drawable {
		readonly Drawable [] layers;
		readonly Rect [] insets;

		public LayerDrawable (Drawable [] layers)
		{
			this.layers = layers ?? new Drawable [0];
			insets = new Rect [this.layers.Length];
		}

		public virtual Rect GetLayerInset (int index) => insets [index] ?? new Rect ();

		public virtual void SetLayerInset (int index, int left, int top, int right, int bottom) => insets [index] = new Rect (left, top, right, bottom);
	}
}
