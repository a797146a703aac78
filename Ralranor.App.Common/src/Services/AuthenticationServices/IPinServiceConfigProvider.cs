using Ralranor.App.Core.Services.AuthenticationServices;

namespace Ralranor.App.Common.Services.AuthenticationServices
{
    /// <summary>
    /// <see cref="IPinService"/> configuration provider
    /// </summary>
    public interface IPinServiceConfigProvider
    {
        /// <summary>
        /// Configuration handed to the pin service; implementations choose which base configuration
        /// applies.
        /// </summary>
        BasePinServiceConfig PinServiceConfig { get; }
    }
}
