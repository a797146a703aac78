/*
 * Contract for a converter that gathers PlatformTypeConverter entries into two sets, plain and
 * interface, one at a time, as a sequence or from a provider, and then converts values between
 * types.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Core.Contracts.UserInterface;

namespace Ralranor.App.Core.Contracts
{
    public interface ITypeConverter
    {
        void AddPlatformTypeConverters(IPlatformTypeConverterProvider provider);
        void AddPlatformTypeInterfaceConverters(IPlatformTypeInterfaceConverterProvider provider);

        void AddPlatformTypeConverters(IEnumerable<PlatformTypeConverter> converters);
        void AddPlatformTypeInterfaceConverters(IEnumerable<PlatformTypeConverter> converters);

        void AddTypeConverter(PlatformTypeConverter typeConverter);
        void AddTypeInterfaceConverter(PlatformTypeConverter typeConverter);

        /// <summary>
        /// The caller names both source and target types here, while the generic overload below
        /// takes the target as T.
        /// </summary>
        object ConvertType(Type source, Type target, object value);

        T ConvertType<T>(object value);
    }
}
