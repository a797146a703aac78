namespace Ralranor.App.Core.Contracts
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Cache for loaded resources
    /// </summary>
    public interface IResourcesCacheService
    {
        /// <summary>
        /// Gets the resource with the given id
        /// </summary>
        string GetResource(string resourceId);

        /// <summary>
        /// Gets the tracking resource with the given id
        /// </summary>
        string GetTrackingResource(string resourceId);

        /// <summary>
        /// Gets the resource with the given id for the given tariff
        /// </summary>
        string GetTariffResource(string resourceId, string tariffId);

        /// <summary>
        /// Gets the product presentation
        /// </summary>
        byte[] GetProductPresentation();

        /// <summary>
        /// Loads the initial resources state
        /// </summary>
        void LoadInitialResourcesState();

        /// <summary>
        /// Loads the resources
        /// </summary>
        Task LoadResources();

        /// <summary>
        /// Raised when the product presentation changed
        /// </summary>
        event EventHandler ProductPresentationChanged;

        /// <summary>
        /// Raised when the text resources changed
        /// </summary>
        event EventHandler TextResourcesChanged;
    }
}
