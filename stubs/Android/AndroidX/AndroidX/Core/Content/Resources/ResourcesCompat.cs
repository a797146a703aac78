// Stand-in for AndroidX Core's AndroidX.Core.Content.Resources.ResourcesCompat (Android host; see README "Stand-ins").
using Android.Graphics.Drawables;
using Android.Runtime;
using Res = Android.Content.Res.Resources;

namespace AndroidX.Core.Content.Resources {
	[Register ("androidx/core/content/res/ResourcesCompat", DoNotGenerateAcw = true)]
	public sealed class ResourcesCompat : Java.Lang.Object {
		/// <summary>Colour values live in the compiled resource table, which the stand-in has not: 0.</summary>
		public static int GetColor (Res res, int id, Res.Theme theme) => 0;

		public static Drawable GetDrawable (Res res, int id, Res.Theme theme) => res.GetDrawable (id);
	}
}
