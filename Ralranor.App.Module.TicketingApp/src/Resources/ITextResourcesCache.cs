using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    /// <summary>
    /// Cache textresources from src of Product Element
    /// </summary>
    public interface ITextResourcesCache
    {
        /// <summary>
        /// Try to get resource,
        /// If tariff id is specified then resource will be checked with tariff specific
        /// </summary>
        ITextResource GetResource(string key, string tariffId = null);

        /// <summary>
        /// Register textresource in cache
        /// </summary>
        ITextResource Register(ITextResource textResource);
    }
}
