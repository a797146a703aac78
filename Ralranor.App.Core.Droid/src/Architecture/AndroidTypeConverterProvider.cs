/*
 * Builds the one-way converters that turn Android visibility flags, app visibility states, image
 * bytes, drawable names, floats and UTF-8 bytes into the types display bindings need. Each call to
 * ProvidePlatformConverters returns a new list. Only the string-to-Drawable converter uses the
 * app, and it looks up its services when a value is converted, not when the provider is built.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Droid.Utilities;
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Graphics;
using System.IO;
using System.Text;
using Android.Graphics.Drawables;
using Ralranor.App.Core.Contracts.UserInterface;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Supplies the Android-specific value converters used for display bindings.
    /// </summary>
    public class AndroidTypeConverterProvider : IPlatformTypeConverterProvider
    {
        /// <summary>
        /// Held so the string-to-Drawable converter can resolve DrawableProvider and Context each
        /// time it runs.
        /// </summary>
        private readonly ICoreApp _coreApp;

        public AndroidTypeConverterProvider(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public IEnumerable<PlatformTypeConverter> ProvidePlatformConverters()
        {
            // Visibility mapping: bool false gives Gone, which takes no layout space;
            // VisibilityState.Hidden gives Invisible, which keeps its space; Invisible and Gone
            // both give Gone; any other state gives Visible.
            var converters = new List<PlatformTypeConverter>
            {
                new PlatformTypeConverter<ViewStates, bool>(viewState => viewState == ViewStates.Visible),
                new PlatformTypeConverter<bool, ViewStates>(value => value ? ViewStates.Visible : ViewStates.Gone),
                new PlatformTypeConverter<VisibilityState, bool>(value => value == VisibilityState.Visible),
                new PlatformTypeConverter<VisibilityState, ViewStates>(value =>
                    value switch
                    {
                        VisibilityState.Invisible or VisibilityState.Gone => ViewStates.Gone,
                        VisibilityState.Hidden => ViewStates.Invisible,
                        _ => ViewStates.Visible
                    }),
                new PlatformTypeConverter<byte[], Drawable>(value =>
                {
                    // The stream is disposed as the lambda returns, so CreateFromStream must
                    // finish reading it before then.
                    using ( var ms = new MemoryStream(value))
                    {
                        return Drawable.CreateFromStream(ms, "db_image");
                    }
                }),
                new PlatformTypeConverter<byte[], Bitmap>(value =>
                {
                    var options = new BitmapFactory.Options { InMutable = false };
                    // DecodeByteArray returns null for empty or undecodable data, which is passed on
                    // as no bitmap.
                    var bitmap = BitmapFactory.DecodeByteArray(value, 0, value.Length, options);
                    if (bitmap != null)
                    {
                        // Density 0 leaves the bitmap unscaled, so it is drawn at its pixel size.
                        bitmap.Density = 0;
                    }
                    return bitmap;
                }),
                new PlatformTypeConverter<string, Drawable>(value =>
                {
                    // Both services are fetched on every conversion, so the Context currently
                    // registered with the app is used.
                    return _coreApp.GetService<DrawableProvider>().GetDrawable(value, _coreApp.GetService<Context>());
                }),
                new PlatformTypeConverter<float, System.Int32>(value=>{
                    // Convert.ToInt32 rounds half to even, e.g. 2.5 gives 2 and 3.5 gives 4, and
                    // throws OverflowException outside the Int32 range.
                    return Convert.ToInt32(value);
                }),
                new PlatformTypeConverter<byte[], string>(value=>{
                    // A null array gives null instead of an exception from GetString; an empty
                    // array gives an empty string.
                    if(value == null)
                    {
                        return null;
                    }
                    return System.Text.Encoding.UTF8.GetString(value);
                })
            };

            return converters;
        }
    }
}
