namespace Ralranor.App.Core.Architecture
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface;
    using Ralranor.App.Core.UserTracking;

    /// <summary>
    /// Presenter managing the stack of presentations
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// Gets the main presentation
        /// </summary>
        IPresentation MainPresentation { get; }

        /// <summary>
        /// Gets the main view model
        /// </summary>
        IViewModel MainViewModel { get; }

        /// <summary>
        /// Gets the top presentation
        /// </summary>
        IPresentation TopPresentation { get; }

        /// <summary>
        /// Gets the top view model
        /// </summary>
        IViewModel TopViewModel { get; }

        /// <summary>
        /// Gets the view model below the top view model
        /// </summary>
        IViewModel BelowTopViewModel { get; }

        /// <summary>
        /// Gets the current presentation stack
        /// </summary>
        IEnumerable<IPresentation> CurrentPresentationStack { get; }

        /// <summary>
        /// Gets the current view model stack
        /// </summary>
        IEnumerable<IViewModel> CurrentViewModelStack { get; }

        /// <summary>
        /// Gets the path of the current presentations
        /// </summary>
        string PresentationPath { get; }

        /// <summary>
        /// Raised whenever the top presentation changes
        /// </summary>
        event EventHandler<PresentationChangedEventArgs> PresentationChanged;

        /// <summary>
        /// Dismisses the dialog of the given view model
        /// </summary>
        Task<bool> DismissDialogAsync(IViewModel viewModel);

        /// <summary>
        /// Dismisses all dialogs
        /// </summary>
        Task<bool> DismissAllDialogsAsync();

        /// <summary>
        /// Presents the given view model as dialog
        /// </summary>
        Task<IPresentation> PresentDialogAsync(IViewModel viewModel, IPresentationConfig presentationConfig = null);

        /// <summary>
        /// Presents the given view model as non blocking dialog
        /// </summary>
        Task<IPresentation> PresentNonBlockingDialogAsync(IViewModel viewModel);

        /// <summary>
        /// Presents the given view model as main view
        /// </summary>
        Task<IPresentation> PresentMainViewAsync(IViewModel viewModel);

        /// <summary>
        /// Shows a message and returns the index of the pressed button
        /// </summary>
        Task<int> ShowMessageAsync(string message, string header, IUITestAutomationId testAutomationId, params string[] buttonNames);

        /// <summary>
        /// Shows a tracked message and returns the index of the pressed button
        /// </summary>
        Task<int> ShowMessageAsync(IUserTracker userTracker, string trackableName, string message, string header, IUITestAutomationId testAutomationId, params string[] buttonNames);

        /// <summary>
        /// Triggers the presentation changed event
        /// </summary>
        void TriggerPresentationChangedEvent();
    }
}
