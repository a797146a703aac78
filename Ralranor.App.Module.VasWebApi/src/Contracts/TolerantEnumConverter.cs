/*
 * Json.NET converter for enums and nullable enums that tolerates unknown input. It reads names
 * case-insensitively and integers by value. If nothing matches, a nullable target gets null; other
 * targets get the member named like UnknownValue, then a member whose DescriptionAttribute text
 * matches it, and only throw when neither exists. Per-thread caches map names to values and back,
 * and InitMap must fill a type's entry before FromValue or ToValue look it up. Writing emits the
 * member name as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public class TolerantEnumConverter : JsonConverter
    {
        /// <summary>
        /// ThreadStatic fields start null on every thread, which is why InitMap checks both maps
        /// for null each time; each thread builds its own cache.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<Type, Dictionary<string, object>> _fromValueMap;

        [ThreadStatic]
        private static Dictionary<Type, Dictionary<object, string>> _toValueMap;

        /// <summary>
        /// Text of the fallback member for unmatched input on non-nullable enums, matched
        /// case-insensitively against member names, then against Description texts.
        /// </summary>
        public string UnknownValue { get; set; } = "Unknown";

        public TolerantEnumConverter() { }

        public TolerantEnumConverter(string unknownValue)
        {
            UnknownValue = unknownValue;
        }

        public override bool CanConvert(Type objectType)
        {
            var t = IsNullableType(objectType) ? Nullable.GetUnderlyingType(objectType) : objectType;
            return t.IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var isNullable = IsNullableType(objectType);
            var enumType = isNullable ? Nullable.GetUnderlyingType(objectType) : objectType;
            var names = Enum.GetNames(enumType);

            InitMap(enumType);

            // Tokens other than strings and integers, such as a JSON null, skip both branches and
            // go straight to the fallback.
            if (reader.TokenType == JsonToken.String)
            {
                var enumText = reader.Value.ToString();
                var value = FromValue(enumType, enumText);
                if (value != null)
                    return value;
            }
            else if (reader.TokenType == JsonToken.Integer)
            {
                var enumVal = Convert.ToInt64(reader.Value);
                // Members are widened to long so any underlying integral type can be compared.
                var val = Enum.GetValues(enumType).Cast<object>().Select(v => Convert.ToInt64(v));
                if (val.Contains(enumVal))
                    return Enum.Parse(enumType, enumVal.ToString());
            }

            // Nullable targets return null for any unmatched token; only non-nullable targets need
            // a fallback member.
            if (!isNullable)
            {
                // For example, with the default "Unknown", an unmatched "Foo" for
                // VasWebApiErrorCodeType returns Unknown.
                var val = names.FirstOrDefault(n => string.Equals(n, UnknownValue, StringComparison.OrdinalIgnoreCase));
                if (val == null)
                {
                    Array enumValues = Enum.GetValues(enumType);
                    foreach (var currentEnumValue in enumValues)
                    {
                        // This Description scan runs only when no member name matches
                        // UnknownValue.
                        FieldInfo fi = currentEnumValue.GetType().GetField(currentEnumValue.ToString());

                        DescriptionAttribute attr = fi.GetCustomAttribute<DescriptionAttribute>();

                        if (attr != null && string.Equals(attr.Description, UnknownValue, StringComparison.OrdinalIgnoreCase))
                            return currentEnumValue;
                    }

                    throw new JsonSerializationException(string.Format("Unable to parse '{0}' to enum {1}. Consider adding Unknown as fail-back value.", reader.Value, enumType));
                }

                return Enum.Parse(enumType, val);
            }

            return null;
        }

        /// <summary>
        /// The value's runtime type is the plain enum, because a boxed nullable becomes its
        /// underlying type, so the map key matches the one that reading uses.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Type t = value.GetType();
            InitMap(t);
            string name = ToValue(t, value);
            writer.WriteValue(name);
        }

        private bool IsNullableType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        private void InitMap(Type enumType)
        {
            if (_fromValueMap == null)
            {
                _fromValueMap = new Dictionary<Type, Dictionary<string, object>>();
            }

            if (_toValueMap == null)
            {
                _toValueMap = new Dictionary<Type, Dictionary<object, string>>();
            }

            // Each enum type is scanned once per thread; later calls return here.
            if (_fromValueMap.ContainsKey(enumType))
            {
                return;
            }

            Dictionary<string, object> fromValueMap = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            Dictionary<object, string> toValueMap = new Dictionary<object, string>();

            // An enum's public static fields are exactly its members.
            FieldInfo[] enumFields = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo fi in enumFields)
            {
                string name = fi.Name;
                object enumValue = Enum.Parse(enumType, name);
                toValueMap[enumValue] = name;
                // Keys compare case-insensitively, so names that differ only in case collide and
                // the later one wins; in VasWebApiErrorCodeType, "SignUp" therefore reads as
                // Signup.
                fromValueMap[name] = enumValue;
            }

            _fromValueMap[enumType] = fromValueMap;
            _toValueMap[enumType] = toValueMap;
        }

        private string ToValue(Type enumType, object obj)
        {
            // obj must equal a declared member value; any other value makes the indexer throw
            // KeyNotFoundException.
            Dictionary<object, string> enumValueMap = _toValueMap[enumType];
            return enumValueMap[obj];
        }

        private object FromValue(Type enumType, string value)
        {
            Dictionary<string, object> enumValueMap = _fromValueMap[enumType];
            // Returns null instead of throwing, so that ReadJson falls through to its fallback.
            if (!enumValueMap.ContainsKey(value))
            {
                return null;
            }
            return enumValueMap[value];
        }
    }
}
