namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Service to provided detailed lifecycle-information about the app
    /// (For internal use only. On Android, the entire lifecycle of an app is managed
    /// by the platform and can't be influenced by the app and on iOS, the definition
    /// of "background" differs dramatically from what is considered "background" by the "core-project")
    /// </summary>
    public interface IAppLifecycleService
    {
        /// <summary>
        /// The current state of the app
        /// </summary>
        /// <value>The current app state.</value>
        AppState CurrentAppState { get; }

        /// <summary>
        /// Event called whenever the app switches background/foreground
        /// </summary>
        event AppStateChangedEvent AppStateChanged;
    }
}
