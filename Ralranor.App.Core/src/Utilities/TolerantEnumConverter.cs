/*
 * Converts enum and nullable-enum values for Newtonsoft.Json. Reading accepts a member name in any
 * letter case, or an integer equal to a defined member. Otherwise a non-nullable target falls back
 * to the member named by UnknownValue, compared without regard to case, and throws if there is
 * none; a nullable target gets null. Writing emits the member name. The name and value maps are
 * built by reflection once per enum type and cached per thread.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Core.Utilities
{
    public class TolerantEnumConverter : JsonConverter
    {
        public string UnknownValue { get; set; } = "Unknown";

        /// <summary>
        /// ThreadStatic gives each thread its own cache, so no locking is needed. Such fields start
        /// null on every thread, which is why InitMap checks for null instead of using
        /// initializers.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<Type, Dictionary<string, object>> _fromValueMap;

        [ThreadStatic]
        private static Dictionary<Type, Dictionary<object, string>> _toValueMap;

        public override bool CanConvert(Type objectType)
        {
            var t = IsNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            return t.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var isNullable = IsNullableType(objectType);
            var enumType = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;

            InitMap(enumType);

            if (reader.TokenType == JsonToken.String)
            {
                var sval = reader.Value.ToString();
                var eval = FromValue(enumType, sval);
                if (eval != null)
                    return eval;
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                // With enum { A = 0, B = 5 }, the JSON value 5 gives B, while 3 matches nothing
                // and reaches the fallback.
                var ival = Convert.ToInt64(reader.Value);
                // Members are widened to long so any underlying integral type can be compared.
                var numericValues = Enum.GetValues(enumType).Cast<object>().Select(v => Convert.ToInt64(v));
                if (numericValues.Contains(ival))
                    return Enum.Parse(enumType, ival.ToString());
            }

            //Fallback
            if (!isNullable)
            {
                var names = Enum.GetNames(enumType);
                // With the default "Unknown", a member named UNKNOWN or unknown also qualifies.
                var name = names.Where(n => string.Equals(n, UnknownValue, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (name == null)
                    throw new JsonSerializationException(string.Format("Unable to parse '{0}' to enum {1}. Consider adding Unknown as fail-back value.", reader.Value, enumType));

                return Enum.Parse(enumType, name);
            }

            // For a nullable target, any unmatched string or integer reads as null instead of
            // throwing.
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A boxed nullable enum reports its underlying enum type, so the same map serves both
            // forms.
            var enumType = value.GetType();
            InitMap(enumType);

            var val = ToValue(enumType, value);
            writer.WriteValue(val);
        }

        private bool IsNullableType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        private void InitMap(Type enumType)
        {
            if (_fromValueMap == null)
                _fromValueMap = new Dictionary<Type, Dictionary<string, object>>();

            if (_toValueMap == null)
                _toValueMap = new Dictionary<Type, Dictionary<object, string>>();

            if (_fromValueMap.ContainsKey(enumType))
                return;

            var fm = new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase);
            var tm = new Dictionary<object, string>();
            // An enum's public static fields are exactly its members.
            var values = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            foreach (var fld in values)
            {
                var name = fld.Name;
                var value = Enum.Parse(enumType, name);

                // When two names share one value, the name processed later overwrites the earlier,
                // so the value is written under a single name.
                tm[value] = name;
                fm[name] = value;
            }

            _fromValueMap[enumType] = fm;
            _toValueMap[enumType] = tm;
        }

        private string ToValue(Type enumType, object obj)
        {
            var map = _toValueMap[enumType];
            // A value that matches no member, such as a combined flags value or a cast integer, is
            // not in the map, and the dictionary lookup throws KeyNotFoundException.
            return map[obj];
        }

        private object FromValue(Type enumType, string value)
        {
            var map = _fromValueMap[enumType];

            if (!map.ContainsKey(value))
                return null;

            return map[value];
        }
    }
}
