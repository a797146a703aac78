/*
 * Converts values between types using registered PlatformTypeConverter lists, tried in a fixed
 * order: exact source and target matches first, then interface converters whose TypeFrom is
 * assignable from the source, then built-in number-to-string and string-to-int conversions. A
 * registered converter that throws is logged, and the search moves on to the next stage. If
 * nothing matches, an error is logged and an exception is thrown. Converters must be added before
 * the conversions that need them, and the earliest registered match wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Utilities
{
    /// <inheritdoc />
    public class TypeConverter : ITypeConverter
    {
        private readonly IAppLog _appLog;
        /// <summary>
        /// These converters match only when both the source and target types are exactly equal.
        /// </summary>
        private readonly List<PlatformTypeConverter> _typeConverters;
        /// <summary>
        /// These converters match by assignability, so TypeFrom can be a base class or an interface
        /// of the source type.
        /// </summary>
        private readonly List<PlatformTypeConverter> _typeInterfaceConverters;

        public TypeConverter(IAppLog appLog)
        {
            _appLog = appLog;
            _typeConverters = new List<PlatformTypeConverter>();
            _typeInterfaceConverters = new List<PlatformTypeConverter>();
        }

        /// <inheritdoc />
        public T ConvertType<T>(object value)
        {
            // GetType needs an instance, so null returns the default value; for example,
            // ConvertType<int>(null) returns 0.
            if (value == null)
                return default(T);

            // The source is the runtime type of value, not T. The cast throws if a converter
            // returns an object that is not a T.
            return (T) ConvertType(value.GetType(), typeof(T), value);
        }

        /// <inheritdoc />
        public object ConvertType(Type source, Type target, object value)
        {
            // Identical types return the same object untouched, with no converter lookup.
            if (source == target)
                return value;

            // FirstOrDefault makes the earliest registered converter win, so a later duplicate for
            // the same pair is never used.
            var converter = _typeConverters.FirstOrDefault(tc => tc.TypeFrom == source && tc.TypeTo == target);
            if (converter != null)
            {
                try
                {
                    return converter.Convert(value);
                }
                catch (Exception ex)
                {
                    // The exception is swallowed here so the interface converters and built-in
                    // fallbacks still get a chance.
                    _appLog.Ex("TypeConverter Error: ", ex);
                }
            }

            // For example, a converter with TypeFrom IEnumerable matches a source of List<int>
            // when the target types are equal.
            converter = _typeInterfaceConverters.FirstOrDefault(tc =>
                tc.TypeFrom.IsAssignableFrom(source) && tc.TypeTo == target);
            if (converter != null)
            {
                try
                {
                    return converter.Convert(value);
                }
                catch (Exception ex)
                {
                    _appLog.Ex("TypeInterfaceConverter Error: ", ex);
                }
            }

            // Only the listed numeric types convert to string here; bool or char sources with no
            // registered converter reach the exception below.
            if (target == typeof(string))
            {
                if (source == typeof(int) || source == typeof(byte) || source == typeof(short) ||
                    source == typeof(sbyte) || source == typeof(ushort) || source == typeof(uint)
                    || source == typeof(ulong) || source == typeof(long) || source == typeof(ulong) ||
                    source == typeof(long) || source == typeof(float) || source == typeof(decimal) ||
                    source == typeof(double))
                {
                    return value.ToString();
                }
            }

            if (target == typeof(int) &&
                source == typeof(string))
            {
                // Parse errors are not caught or logged; "12" gives 12, while "1.5" or an
                // out-of-range number throws.
                return Int32.Parse(value.ToString());
            }

            var errorMessage = $"No Converter to convert from type {source} to {target} provided";
            _appLog.Error(() => errorMessage);
            // A plain Exception is thrown, so callers cannot tell this failure apart from other
            // exceptions by type.
            throw new Exception(errorMessage);
        }

        /// <inheritdoc />
        public void AddPlatformTypeConverters(IPlatformTypeConverterProvider provider)
        {
            // Appends to the exact-match list without removing duplicates, so converters that were
            // already registered keep priority.
            _typeConverters.AddRange(provider.ProvidePlatformConverters());
        }

        /// <inheritdoc />
        public void AddPlatformTypeConverters(IEnumerable<PlatformTypeConverter> converters)
        {
            _typeConverters.AddRange(converters);
        }

        /// <inheritdoc />
        public void AddTypeConverter(PlatformTypeConverter typeConverter)
        {
            _typeConverters.Add(typeConverter);
        }

        /// <inheritdoc />
        public void AddPlatformTypeInterfaceConverters(IPlatformTypeInterfaceConverterProvider provider)
        {
            // Appends to the assignability list, which is searched only after every exact-match
            // converter fails or is absent.
            _typeInterfaceConverters.AddRange(provider.ProvidePlatformInterfaceConverters());
        }

        /// <inheritdoc />
        public void AddPlatformTypeInterfaceConverters(IEnumerable<PlatformTypeConverter> converters)
        {
            _typeInterfaceConverters.AddRange(converters);
        }

        /// <inheritdoc />
        public void AddTypeInterfaceConverter(PlatformTypeConverter typeConverter)
        {
            _typeInterfaceConverters.Add(typeConverter);
        }
    }
}
