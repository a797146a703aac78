/*
 * Registers one converter that turns a Base64Image into an Android Drawable. The base64 text in
 * ImageData is decoded to bytes, wrapped in a memory stream and handed to
 * Drawable.CreateFromStream. A null ImageData produces a null Drawable rather than an exception.
 */
using Android.Graphics.Drawables;
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using System.Collections.Generic;
using System.IO;

namespace Ralranor.App.Common.Droid.Utilities
{
    public class BarcodeTypeConverter : IPlatformTypeConverterProvider
    {

        public IEnumerable<PlatformTypeConverter> ProvidePlatformConverters()
        {
            yield return new PlatformTypeConverter<Base64Image, Drawable>(ConvertToDrawable);
        }

        private Drawable ConvertToDrawable(Base64Image value)
        {
            Drawable requestedDrawable;
            if (value.ImageData != null)
            {
                // Convert.FromBase64String throws a FormatException on malformed text. The stream
                // is disposed as soon as CreateFromStream has read it.
                using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(value.ImageData)))
                {
                    requestedDrawable = Drawable.CreateFromStream(stream, "barcode");
                }
            }
            else
            {
                return null;
            }

            return requestedDrawable;
        }
    }
}
