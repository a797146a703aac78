/*
 * Serializes and deserializes types that implement the generic IDictionary interface using a
 * serializer this converter builds itself, not the one passed in, so the caller's settings and
 * converters are ignored for these values. WriteJson writes the whole value through that
 * serializer, and ReadJson always reads a new T. A new serializer with fixed settings is created
 * on every read and write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralranor.TravelEnquiry.Utilities
{
    public class CaseSensitiveDictionaryConverter<T> : JsonConverter
    {
        public override bool CanWrite => true;

        public override bool CanRead => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            GetCustomSerializer().Serialize(writer, value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // objectType and existingValue are not used, so the result is always a fresh T and is
            // never merged into an existing instance.
            return GetCustomSerializer().Deserialize<T>(reader);
        }

        public override bool CanConvert(Type objectType)
        {
            // Only the implemented interfaces are checked, so Dictionary<string, int> matches, but
            // a type declared as IDictionary<string, int> itself does not, because GetInterfaces
            // does not return the interface being queried.
            return (
                from i in objectType.GetInterfaces()
                where HasGenericTypeDefinition(i, typeof (System.Collections.Generic.IDictionary<,>))
                select i
            ).Count() > 0;
        }

        private static bool HasGenericTypeDefinition(Type objectType, Type typeDefinition)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeDefinition;
        }

        private JsonSerializer GetCustomSerializer()
        {
            // The inner settings register no instance of this converter, so nested dictionaries do
            // not re-enter it. Enums are written as names, null and default-valued members are
            // dropped, output is indented, and dates use ISO format.
            return JsonSerializer.Create(new JsonSerializerSettings
            {
                Converters =
                    new List<JsonConverter>()
                    {
                        new StringEnumConverter { }
                    },
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                Formatting = Formatting.Indented,
                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateParseHandling = DateParseHandling.DateTime
            });
        }
    }
}
