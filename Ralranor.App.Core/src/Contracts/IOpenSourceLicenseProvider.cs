namespace Ralranor.App.Core.Contracts
{
    using System.Collections.Generic;
    using Ralranor.App.Core.BaseTypes;

    /// <summary>
    /// Provides the open source licenses
    /// </summary>
    public interface IOpenSourceLicenseProvider
    {
        /// <summary>
        /// Gets the licenses
        /// </summary>
        List<License> GetLicenses();
    }
}
