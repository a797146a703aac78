namespace Ralranor.App.Core.Architecture
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts;

    /// <summary>
    /// Platform-independent view model
    /// </summary>
    public interface IViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the identifier
        /// </summary>
        long Identifier { get; }

        /// <summary>
        /// Gets or sets the tag
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets the name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the test automation id
        /// </summary>
        string TestAutomationId { get; set; }

        /// <summary>
        /// Gets the sub view models
        /// </summary>
        IEnumerable<IViewModel> SubViewModels { get; }

        /// <summary>
        /// Gets the active sub view model
        /// </summary>
        IViewModel ActiveSubViewModel { get; }

        /// <summary>
        /// Gets the presenter
        /// </summary>
        IPresenter Presenter { get; }

        /// <summary>
        /// Gets the resources cache service
        /// </summary>
        IResourcesCacheService ResourcesCacheService { get; }

        /// <summary>
        /// Gets the text of the given resource
        /// </summary>
        string GetResString(ITextResource resEnum);

        /// <summary>
        /// Gets whether the user can dismiss the view model
        /// </summary>
        bool IsUserDismissable { get; }

        /// <summary>
        /// Notifies the view model about its presentation
        /// </summary>
        void NotifyPresentation();

        /// <summary>
        /// Notifies the view model about its dismissal
        /// </summary>
        Task<bool> NotifyDismissAsync();

        /// <summary>
        /// Notifies the view model about the completed presentation
        /// </summary>
        Task NotifyPresentationCompletedAsync();

        /// <summary>
        /// Initializes the view model from json
        /// </summary>
        void InitializeFromJson(string json);

        /// <summary>
        /// Serializes the view model to json
        /// </summary>
        string SerializeToJson();

        /// <summary>
        /// Triggers change events for all properties having values
        /// </summary>
        void TriggerChangeEventsForPropertiesWithValues();
    }
}
