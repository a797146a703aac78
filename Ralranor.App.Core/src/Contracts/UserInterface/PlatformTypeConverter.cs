namespace Ralranor.App.Core.Contracts.UserInterface
{
    using System;

    /// <summary>
    /// Platform type converter.
    /// </summary>
    public class PlatformTypeConverter<TFrom, TTo> : PlatformTypeConverter
    {
        /// <summary>
        /// The conversion.
        /// </summary>
        readonly Func<TFrom, TTo> _conversion;

        /// <summary>
        /// Initialize PlatformTypeConverter from the conversion
        /// </summary>
        /// <param name="conversion">Function to convert a type to another</param>
        public PlatformTypeConverter(Func<TFrom, TTo> conversion)
        {
            // Rejecting null here means Convert never has to check for a missing delegate.
            if (conversion == null) throw new ArgumentNullException("conversion");

            // These come from the generic arguments, so converters can be matched by type without
            // knowing the generics. For example, PlatformTypeConverter<int, string> reports Int32
            // and String.
            TypeFrom = typeof(TFrom);
            TypeTo = typeof(TTo);

            _conversion = conversion;
        }

        /// <summary>
        /// Converts given value to another type
        /// </summary>
        /// <returns>The converted value</returns>
        /// <param name="value">Value to convert to another type.</param>
        public override object Convert(object value)
        {
            // Throws InvalidCastException when value is not a TFrom. Null passes for reference
            // types but throws NullReferenceException for non-nullable value types.
            var valueFrom = (TFrom) value;
            var result = _conversion(valueFrom);

            return result;
        }
    }

    /// <summary>
    /// Abstract base class for PlatformTypeConverter implementations
    /// </summary>
    public abstract class PlatformTypeConverter
    {
        /// <summary>
        /// Converts a given value to another type
        /// </summary>
        /// <returns>Conversion result</returns>
        public abstract object Convert(object value);

        /// <summary>
        /// Gets type of value to convert
        /// </summary>
        /// <value>The type from.</value>
        public Type TypeFrom { get; protected set; }

        /// <summary>
        /// Gets type of converted value
        /// </summary>
        /// <value>The type to.</value>
        public Type TypeTo { get; protected set; }

        /// <summary>
        /// Returns a string representation of the type converter
        /// </summary>
        /// <returns>The <see cref="T:Ralranor.App.Core.Contracts.UserInterface.PlatformTypeConverter"/>.</returns>
        public override string ToString()
        {
            // Name drops the namespace and generic arguments, giving e.g. "PlatformTypeconverter
            // Int32 -> String". An unset TypeFrom or TypeTo makes this throw.
            return $"PlatformTypeconverter {TypeFrom.Name} -> {TypeTo.Name}";
        }

        /// <summary>
        /// to avoid subclassing other than in this assembly
        /// </summary>
        protected PlatformTypeConverter()
        {
        }
    }
}
