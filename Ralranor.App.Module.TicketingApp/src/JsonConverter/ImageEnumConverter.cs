/*
 * Serializes an image with Newtonsoft.Json as its Name string and reads it back by looking that
 * name up in ImageRessource. It applies to any property whose type is assignable to IImage.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Module.TicketingApp.JsonConverter
{
    public class ImageEnumConverter : Newtonsoft.Json.JsonConverter
    {
        public ImageEnumConverter()
        {
        }

        /// <summary>
        /// Writes the image's Name as a plain JSON string, which is the key ReadJson later looks
        /// up.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var image = value as IImage;
            if (image != null)
            {
                writer.WriteValue(image.Name);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = serializer.Deserialize<string>(reader);
            // The lookup result is returned as it is, so a null from ImageRessource leaves the
            // property null.
            var image = ImageRessource.TryGetValue(value);
            if (image != null)
            {
                return image;
            }

            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(IImage).IsAssignableFrom(objectType);
        }
    }
}
