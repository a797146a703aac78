/*
 * Sends all Newtonsoft reading and writing for the values it handles through its own serializer
 * instead of the caller's. On write, enums are written as names and null or default-valued members
 * are left out. Every read is deserialized as T.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralranor.App.Module.Ticketing.TicketingService.Utilities
{
    /// <summary>
    /// converter based on case sensitive deserialisation
    /// </summary>
    public class CaseSensitiveNewtonsoftConverter<T> : Newtonsoft.Json.JsonConverter
    {
        /// <summary>
        /// Created once for each converter instance and shared by WriteJson and ReadJson, so these
        /// settings decide how values are written and read, not the settings of the outer
        /// serializer that invoked the converter.
        /// </summary>
        JsonSerializer _jsonSerializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Converters = new List<Newtonsoft.Json.JsonConverter>
            {
                new StringEnumConverter()
            },
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,

            Formatting = Formatting.Indented,
            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateParseHandling = DateParseHandling.DateTime,
            ContractResolver = null
        });

        /// <summary>
        /// Is it serialized yes
        /// </summary>
        public override bool CanRead => true;

        /// <summary>
        /// jsonbased writer
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            _jsonSerializer.Serialize(writer, value);
        }

        /// <summary>
        /// jsonbased reader
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Returns a T whatever objectType was requested, so the result only fits targets that
            // T can be assigned to.
            return _jsonSerializer.Deserialize<T>(reader);
        }

        /// <summary>
        /// can convert jsondata to a given type
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            // Accepts every type, so any serializer that lists this converter hands it all values;
            // T only limits what ReadJson produces.
            return true;
        }
    }
}
