/*
 * Builds the converters that turn platform-neutral images, colours and fonts into Android types.
 * Images become a Drawable or a Bitmap, colours become a Drawable, an int or a nullable int, and
 * fonts become an int. Each lambda captures coreApp and forwards to an AndroidExtensions method. T
 * goes to the image conversions, U to the colour ones and V to the font one.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Droid;
using System;
using System.Collections.Generic;

namespace Ralranor.App.Common.Droid.Utilities
{
    public class RessourcesTypeConverter
    {
        public static IEnumerable<PlatformTypeConverter> ProvidePlatformInterfaceConverters<T, U, V>(Ralranor.App.Core.Architecture.ICoreApp coreApp)
        {
            List<PlatformTypeConverter> converters = new List<PlatformTypeConverter>();
            converters.Add(new PlatformTypeConverter<IImage, Drawable>(
                (value) => AndroidExtensions.ConvertImageToDrawable<T>(coreApp, value)));
            converters.Add(new PlatformTypeConverter<IImage, Bitmap>(
                (value) => AndroidExtensions.ConvertImageToBitmap<T>(coreApp, value)));
            converters.Add(new PlatformTypeConverter<IColor, Drawable>(
                (value) => AndroidExtensions.ConvertColorToDrawable<U>(coreApp, value)));
            converters.Add(new PlatformTypeConverter<IColor, Int32>(
                (value) => AndroidExtensions.ConvertColor<U>(coreApp, value)));
            converters.Add(new PlatformTypeConverter<IFont, Int32>(
                (value) => AndroidExtensions.ConvertFont<V>(coreApp, value)));
            // IColor has two integer targets, plain and nullable, and each is registered as a
            // separate converter.
            converters.Add(new PlatformTypeConverter<IColor, Int32?>(
                (value) => AndroidExtensions.ConvertColorNullable<U>(coreApp, value)));
            return converters;
        }
    }
}
