/*
 * Writes a text-resource enum as its member name and reads it back, with ProjectTextResourceTypes
 * finding the enum type for a name; ProductItem uses it on Name and TicketInfo.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core;
using Ralranor.App.Core.ResourceTypes;

namespace Ralranor.App.Module.Ticketing.JsonConverter
{
    public class TextEnumConverter : Newtonsoft.Json.JsonConverter
    {
        private readonly ProjectTextResourceTypes _textEnumTypes;

        public TextEnumConverter()
        {
           // The registry is resolved in the constructor, so CoreApp must already provide it when
           // the converter is created.
           _textEnumTypes = CoreApp.Resolve<ProjectTextResourceTypes>();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (_textEnumTypes.TryGetEnum(value.ToString(), out Enum enumValue))
            {
                writer.WriteValue(Enum.GetName(enumValue.GetType(), enumValue));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {

            var name = serializer.Deserialize<string>(reader);
            if (_textEnumTypes.TryGetEnum(name, out Enum enumValue))
            {
                // Parses the name against the enum type the lookup found, which yields a member of
                // that concrete enum type.
                return Enum.Parse(enumValue.GetType(), name);
            }
            return default;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Enum);
        }
    }
}
