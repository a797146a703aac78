// Stand-in for Mono.Android's Android.Content.Res.Resources and Resources.NotFoundException (Android host; see README "Stand-ins").
using System;
using System.IO;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res {
	/// <summary>
	/// The app's resources, read from the parts' Resource classes: a name gives its number and a
	/// number its name. Values that only a compiled resource table holds (dimensions, colours,
	/// strings) are not here: a dimension and a colour read 0, a drawable is one that keeps its id.
	/// </summary>
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public class Resources : Java.Lang.Object {
		public static Resources System { get; } = new Resources ();

		public virtual DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();

		public virtual Configuration Configuration { get; } = new Configuration ();

		public virtual float GetDimension (int id) => 0f;

		public virtual int GetIdentifier (string name, string defType, string defPackage) =>
			ResourceTable.GetValue (ResourceTable.Kind (defType), name);

		public virtual string GetResourceEntryName (int resid) =>
			ResourceTable.GetName ("Id", resid) ?? throw new NotFoundException ($"Unable to find resource ID #0x{resid:x}");

		public virtual Stream OpenRawResource (int id)
		{
			var name = ResourceTable.GetName ("Raw", id)
				?? throw new NotFoundException ($"Resource ID #0x{id:x}");
			var folder = Path.Combine (AppContext.BaseDirectory, "Resources", "raw");
			var file = Directory.Exists (folder) ? Directory.GetFiles (folder, name + ".*").FirstOrDefault () : null;
			return file != null ? File.OpenRead (file) : throw new NotFoundException ($"Resource ID #0x{id:x}");
		}

		internal Drawable GetDrawable (int id) =>
			ResourceTable.GetName ("Drawable", id) != null ? new ResourceDrawable (id) : throw new NotFoundException ($"Resource ID #0x{id:x}");

		[Register ("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
		public sealed class Theme : Java.Lang.Object {}

		[Register ("android/content/res/Resources$NotFoundException", DoNotGenerateAcw = true)]
		public class NotFoundException : Exception {
			public NotFoundException (string message) : base (message) {}
		}
	}

	/// <summary>A drawable resource; the stand-in keeps its id and draws nothing.</summary>
	sealed class ResourceDrawable : Drawable {
		public ResourceDrawable (int resourceId) { ResourceId = resourceId; }

		public int ResourceId { get; }
	}

	/// <summary>An AssetManager over the program's Assets folder.</summary>
	[Register ("android/content/res/AssetManager", DoNotGenerateAcw = true)]
	public sealed class AssetManager : Java.Lang.Object {
		static string Root => Path.Combine (AppContext.BaseDirectory, "Assets");

		public Stream Open (string fileName) => File.OpenRead (Path.Combine (Root, fileName));

		public string [] List (string path)
		{
			var folder = Path.Combine (Root, path);
			return Directory.Exists (folder)
				? Directory.GetFileSystemEntries (folder).Select (Path.GetFileName).ToArray ()
				: new string [0];
		}
	}

	/// <summary>
	/// The values a layout element gives the attributes of one styleable: each index names an
	/// attribute of the part's Resource.Attribute, read from the element (app namespace).
	/// </summary>
	[Register ("android/content/res/TypedArray", DoNotGenerateAcw = true)]
	public class TypedArray : Java.Lang.Object {
		const string AppNamespace = "http://schemas.android.com/apk/res-auto";

		readonly IAttributeSet attrs;
		readonly int [] styleable;

		internal TypedArray (IAttributeSet attrs, int [] styleable)
		{
			this.attrs = attrs;
			this.styleable = styleable ?? new int [0];
		}

		string Value (int index)
		{
			if (attrs == null || index < 0 || index >= styleable.Length)
				return null;
			var name = ResourceTable.GetName ("Attribute", styleable [index]);
			return name != null ? attrs.GetAttributeValue (AppNamespace, name) : null;
		}

		public virtual bool GetBoolean (int index, bool defValue) => bool.TryParse (Value (index), out var value) ? value : defValue;

		public virtual float GetFloat (int index, float defValue) =>
			float.TryParse (Value (index), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : defValue;

		public virtual Drawable GetDrawable (int index)
		{
			var value = Value (index);
			if (value == null || !value.StartsWith ("@drawable/", StringComparison.Ordinal))
				return null;
			var id = ResourceTable.GetValue ("Drawable", value.Substring ("@drawable/".Length));
			return id != 0 ? new ResourceDrawable (id) : null;
		}

		/// <summary>A dimension in pixels: "4px", or "10dp" / "12sp" by the display's density; a bare number is pixels.</summary>
		public virtual int GetDimensionPixelSize (int index, int defValue)
		{
			var value = Value (index);
			if (value == null)
				return defValue;
			var density = Resources.System.DisplayMetrics.Density;
			var (number, scale) = value.EndsWith ("dp", StringComparison.Ordinal) || value.EndsWith ("sp", StringComparison.Ordinal) ? (value.Substring (0, value.Length - 2), density)
				: value.EndsWith ("px", StringComparison.Ordinal) ? (value.Substring (0, value.Length - 2), 1f)
				: (value, 1f);
			return float.TryParse (number, global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var size)
				? (int) (size * scale + 0.5f) : defValue;
		}

		/// <summary>A colour written "#RRGGBB" or "#AARRGGBB".</summary>
		public virtual Android.Graphics.Color GetColor (int index, int defValue)
		{
			var value = Value (index);
			if (value == null || !value.StartsWith ("#", StringComparison.Ordinal)
				|| !uint.TryParse (value.Substring (1), global::System.Globalization.NumberStyles.HexNumber, null, out var argb))
				return new Android.Graphics.Color (defValue);
			return new Android.Graphics.Color (unchecked ((int) (value.Length == 7 ? 0xff000000 | argb : argb)));
		}

		public virtual void Recycle () {}
	}
}
