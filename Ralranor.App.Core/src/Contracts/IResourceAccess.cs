namespace Ralranor.App.Core.Contracts
{
    using Ralranor.App.Core.Definitions;

    /// <summary>
    /// Access to platform resources
    /// </summary>
    public interface IResourceAccess
    {
        /// <summary>
        /// Gets the resource with the given id
        /// </summary>
        T GetResource<T>(string resourceId) where T : class;

        /// <summary>
        /// Gets the resource with the given id for the given style
        /// </summary>
        T GetResourceWithDivergentStyle<T>(string resourceId, UserInterfaceStyle style) where T : class;

        /// <summary>
        /// Gets the resource with the given id for the given tariff
        /// </summary>
        T GetTariffResource<T>(string resourceId, string tariffId) where T : class;
    }
}
