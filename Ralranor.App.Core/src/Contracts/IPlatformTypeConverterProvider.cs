namespace Ralranor.App.Core.Contracts
{
    using System.Collections.Generic;
    using Ralranor.App.Core.Contracts.UserInterface;

    /// <summary>
    /// Provides the platform type converters
    /// </summary>
    public interface IPlatformTypeConverterProvider
    {
        /// <summary>
        /// Provides the platform converters
        /// </summary>
        IEnumerable<PlatformTypeConverter> ProvidePlatformConverters();
    }

    /// <summary>
    /// Provides the platform type interface converters
    /// </summary>
    public interface IPlatformTypeInterfaceConverterProvider
    {
        /// <summary>
        /// Provides the platform interface converters
        /// </summary>
        IEnumerable<PlatformTypeConverter> ProvidePlatformInterfaceConverters();
    }
}
