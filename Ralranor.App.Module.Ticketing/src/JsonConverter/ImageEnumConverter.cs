/*
 * Writes an IImage as its Name string and reads a name back through ImageRessource.TryGetValue;
 * ProductItem attaches it to SmallImage by attribute.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Module.Ticketing.JsonConverter
{
    public class ImageEnumConverter : Newtonsoft.Json.JsonConverter
    {
        public ImageEnumConverter()
        {
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is IImage image)
            {
                writer.WriteValue(image.Name);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var name = serializer.Deserialize<string>(reader);
            var image = ImageRessource.TryGetValue(name);
            if (image != null)
            {
                return image;
            }
            // If no image matches the name, the default for object is null, so the image stays
            // unset.
            return default;
        }

        public override bool CanConvert(Type objectType)
        {
            // This matches only typeof(Enum) exactly; Newtonsoft uses a converter applied by
            // attribute without asking CanConvert.
            return objectType == typeof(Enum);
        }
    }
}
