/*
 * Json.NET converter for IEnumerable<T> values. Reading hands the reader straight to the
 * serializer and ignores any existing value. Writing first materializes the sequence with ToList,
 * so it is enumerated once and written as a list.
 */
using System;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class JsonEnumerableTypeConverter<T> : JsonConverter<IEnumerable<T>> where T : class
    {
        public override IEnumerable<T> ReadJson(JsonReader reader, Type objectType,
            IEnumerable<T> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<IEnumerable<T>>(reader);
        }

        public override void WriteJson(JsonWriter writer, IEnumerable<T> value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value.ToList());
        }
    }
}
