/*
 * Adapts platform-neutral UI values (images, colors, fonts, font weight and size) to Android
 * types, converts values by the system display density, and detaches bitmaps from image views. The
 * non-generic Convert*Res methods hand the value to the ITypeConverter service resolved from the
 * app. The generic methods instead use reflection: they find a public field on T named after the
 * value's Name, read it as an int resource id, and resolve that id through the current
 * IAndroidApp's Context.Resources. Those generic methods return null or 0 when the input is null,
 * no field matches, or the current app is not an IAndroidApp.
 */
using System.Reflection;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid
{
    public static class AndroidExtensions
    {
        /// <summary>
        /// When true, RecycleBitmaps leaves BitmapDrawables attached. The TaggedDrawable check
        /// still runs first and returns before this flag is read.
        /// </summary>
        public static bool DisableImageRecycling { get; set; }
        
        /// <summary>
        /// Clears a BitmapDrawable from the view and disposes it. TaggedDrawables are only logged,
        /// through CoreApp's AppLog when CoreApp is set. Any other drawable type is left untouched.
        /// </summary>
        public static void RecycleBitmaps(this ImageView view)
        {
            if (view.Drawable is TaggedDrawable)
            {
                CoreMainActivity.CoreApp?.AppLog.Info("Drawable is system resource");
                return;
            }
            if (DisableImageRecycling)
                return;
            if (view.Drawable is BitmapDrawable drawable)
            {
                var _ = drawable.Bitmap;
                view.SetImageBitmap(null);
                view.SetImageDrawable(null); // need this so setting image doesn't reset ref count before all views referencing it are set to null when they are removed/destroyed
                // Dispose runs only after both setters have cleared the view, so the view is not
                // left holding the disposed drawable.
                drawable?.Dispose();
            }
        }
        
        /// <summary>
        /// Scales by the system display density and adds 0.5 before the int cast truncates, which
        /// rounds positive results to nearest: 10 at density 2.625 gives 26.25 + 0.5 = 26.75, then
        /// 26. Truncation goes toward zero, so -10 at density 2 gives -19.5, then -19.
        /// </summary>
        public static int ToDiP(this int valueToConvert)
        {
            return (int)((valueToConvert * Android.Content.Res.Resources.System.DisplayMetrics.Density) + 0.5f);
        }
        
        /// <summary>
        /// Same scaling as the int overload, but nothing truncates, so the added 0.5 stays in the
        /// result: 10f at density 2 returns 20.5.
        /// </summary>
        public static float ToDiP(this float valueToConvert)
        {
            return (valueToConvert * Android.Content.Res.Resources.System.DisplayMetrics.Density) + 0.5f;
        }

        /// <summary>
        /// The converter service is fetched on every call. A null image returns null without
        /// touching the service.
        /// </summary>
        public static Drawable? ConvertImageRes(this ICoreApp coreApp, IImage image)
        {
            if (image != null)
                return (Drawable?)coreApp.GetService<ITypeConverter>().ConvertType(typeof(IImage), typeof(Drawable), image);
            return null;
        }
        
        public static Bitmap? ConvertImageResToBitmap(this ICoreApp coreApp, IImage image)
        {
            if (image != null)
                return (Bitmap?)coreApp.GetService<ITypeConverter>().ConvertType(typeof(IImage), typeof(Bitmap), image);
            return null;
        }
        
        /// <summary>
        /// A null color yields 0, which as an Android color int is also fully transparent black.
        /// Unboxing with (int) throws if the converter returns null.
        /// </summary>
        public static int ConvertColorRes(this ICoreApp coreApp, IColor color)
        {
            if (color != null)
                return (int)coreApp.GetService<ITypeConverter>().ConvertType(typeof(IColor), typeof(int), color);
            return 0;
        }
        
        public static int ConvertFontRes(this ICoreApp coreApp, IFont font)
        {
            if (font != null)
                return (int)coreApp.GetService<ITypeConverter>().ConvertType(typeof(IFont), typeof(int), font);
            return 0;
        }
        
        /// <summary>
        /// Unboxing to int? lets a null converter result pass through as null instead of throwing.
        /// </summary>
        public static int? ConvertColorResNullable(this ICoreApp coreApp, IColor color)
        {
            if (color != null)
                return (int?)coreApp.GetService<ITypeConverter>().ConvertType(typeof(IColor), typeof(int), color);
            return null;
        }

        /// <summary>
        /// Android's TypefaceStyle has no intermediate weights. Thin through Medium map to Normal,
        /// and every other value, including any unlisted one, maps to Bold.
        /// </summary>
        public static TypefaceStyle ConvertToTypefaceStyle(this FontWeight fontWeight)
        {
            return fontWeight switch
            {
                FontWeight.Thin => TypefaceStyle.Normal,
                FontWeight.Extralight => TypefaceStyle.Normal,
                FontWeight.Light => TypefaceStyle.Normal,
                FontWeight.Normal => TypefaceStyle.Normal,
                FontWeight.Medium => TypefaceStyle.Normal,
                _ => TypefaceStyle.Bold,
            };
        }

        /// <summary>
        /// Returns sizes in sp. Any FontSize not listed falls back to 17, the same value as Body.
        /// </summary>
        public static int ConvertToSp(this FontSize fontSize)
        {
            switch (fontSize)
            {
                case FontSize.XxSmall:
                    return 17;
                case FontSize.XSmall:
                    return 16;
                case FontSize.Small:
                    return 12;
                case FontSize.Tiny:
                    return 11;
                case FontSize.ExSmall:
                    return 13;
                case FontSize.Body:
                    return 17;
                case FontSize.Title1:
                    return 34;
                case FontSize.Caption1:
                    return 15;
                case FontSize.Title2:
                    return 28;
                case FontSize.Title3:
                    return 22;
                case FontSize.Headline:
                    return 20;
            }

            return 17;
        }
        
        /// <summary>
        /// Looks up a public field on T named exactly color.Name and wraps the color it resolves to
        /// in a solid ColorDrawable.
        /// </summary>
        public static Drawable? ConvertColorToDrawable<T>(this ICoreApp coreApp, IColor color)
        {
            if (color != null)
            {
                var f = typeof(T).GetField(color.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp androidApp)
                    {
                        // GetValue(null) reads the field as static. A null value becomes resource
                        // id 0, and a field that is not an int makes the cast throw.
                        var resource = (int)(f.GetValue(null) ?? 0);
#pragma warning disable 0618 // ResourcesCompat.GetDrawable uses non-obsolete calls under the hood, but emits warnings at this site
                        return new ColorDrawable(new Color(ResourcesCompat.GetColor(androidApp.Context.Resources, resource, null)));
#pragma warning restore 0618
                    }
                }
            }
            return null;
        }

        public static Drawable? ConvertImageToDrawable<T>(this ICoreApp coreApp, IImage image)
        {
            if (image != null)
            {
                // Same reflection lookup as the color path, but the result is the drawable loaded
                // from the resource, whatever its kind.
                var f = typeof(T).GetField(image.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp androidApp)
                    {
                        var resource = (int)(f.GetValue(null) ?? 0);
#pragma warning disable 0618 // ResourcesCompat.GetDrawable uses non-obsolete calls under the hood, but emits warnings at this site
                        var drawable = ResourcesCompat.GetDrawable(androidApp.Context.Resources, resource, null);
#pragma warning restore 0618
                        return drawable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Bitmap result, with the drawable's type choosing the case. For a BitmapDrawable, its own
        /// Bitmap is returned, still shared with that drawable. For a VectorDrawable, a new
        /// ARGB_8888 bitmap is rendered. Any other drawable type gives null.
        /// </summary>
        public static Bitmap? ConvertImageToBitmap<T>(this ICoreApp coreApp, IImage image)
        {
            if (image != null)
            {
                var f = typeof(T).GetField(image.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp androidApp)
                    {
                        var resource = (int)(f.GetValue(null) ?? 0);
#pragma warning disable 0618 // ResourcesCompat.GetDrawable uses non-obsolete calls under the hood, but emits warnings at this site
                        if (ResourcesCompat.GetDrawable(androidApp.Context.Resources, resource, null) is Drawable drawable)
#pragma warning restore 0618
                        {
                            if (drawable is BitmapDrawable bitmapDrawable)
                            {
                                return bitmapDrawable.Bitmap;
                            }
                            else if (drawable is VectorDrawable vectorDrawable)
                            {
                                // The bitmap takes the vector's intrinsic pixel size. A width or
                                // height of 0 makes CreateBitmap throw.
                                Bitmap bitmap = Bitmap.CreateBitmap(vectorDrawable.IntrinsicWidth, vectorDrawable.IntrinsicHeight,
                                    Bitmap.Config.Argb8888);
                                Canvas canvas = new Canvas(bitmap);
                                // Bounds must cover the canvas before Draw. Otherwise the drawable
                                // keeps its default empty bounds and paints nothing.
                                vectorDrawable.Bounds = new Rect(0, 0, canvas.Width, canvas.Height);
                                vectorDrawable.Draw(canvas);
                                return bitmap;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 on every failure path, so callers cannot tell a missing color from transparent
        /// black.
        /// </summary>
        public static int ConvertColor<T>(this ICoreApp coreApp, IColor color)
        {
            if (color != null)
            {
                var f = typeof(T).GetField(color.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp androidApp)
                    {
                        var resource = (int)(f.GetValue(null) ?? 0);
#pragma warning disable 0618 // ResourcesCompat.GetColor uses non-obsolete calls under the hood, but emits warnings at this site
                        return ResourcesCompat.GetColor(androidApp.Context.Resources, resource, null);
#pragma warning restore 0618
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The field name gets a "font_" prefix: a font named "body" looks up field "font_body".
        /// The resource id itself is returned, not a loaded typeface. The IAndroidApp check only
        /// gates the result, since no Context is used.
        /// </summary>
        public static int ConvertFont<T>(this ICoreApp coreApp, IFont font)
        {
            if (font != null)
            {
                var f = typeof(T).GetField("font_" + font.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp)
                        return (int)(f.GetValue(null) ?? 0);
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as ConvertColor&lt;T&gt;, but failure paths return null, keeping "no color"
        /// distinct from a real color value of 0.
        /// </summary>
        public static int? ConvertColorNullable<T>(this ICoreApp coreApp, IColor color)
        {
            if (color != null)
            {
                var f = typeof(T).GetField(color.Name);
                if (f != null)
                {
                    if (coreApp.Current is IAndroidApp androidApp)
                    {
                        var resource = (int)(f.GetValue(null) ?? 0);
#pragma warning disable 0618 // ResourcesCompat.GetColor uses non-obsolete calls under the hood, but emits warnings at this site
                        return ResourcesCompat.GetColor(androidApp.Context.Resources, resource, null);
#pragma warning restore 0618
                    }
                }
            }
            return null;
        }
    }
}
