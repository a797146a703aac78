namespace Ralranor.App.Core.Contracts.UserInterface
{
    using System;

    /// <summary>
    /// Platform type interface converter.
    /// </summary>
    public class PlatformTypeInterfaceConverter<TFrom, TTo> : PlatformTypeConverter<TFrom, TTo>
    {
        /// <summary>
        /// Initialize PlatformTypeInterfaceConverter from the conversion
        /// </summary>
        /// <param name="conversion">Function to convert a type to another</param>
        public PlatformTypeInterfaceConverter(Func<TFrom, TTo> conversion) : base(conversion)
        {
        }
    }
}
