namespace Ralranor.App.Core.Architecture
{
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Logging;

    /// <summary>
    /// Core application holding the current application context
    /// </summary>
    public interface ICoreApp
    {
        /// <summary>
        /// Gets the current application context
        /// </summary>
        IAppContext Current { get; }

        /// <summary>
        /// The presenter of the current app context; null before the app is initialized.
        /// </summary>
        IPresenter Presenter => Current?.Presenter;

        /// <summary>
        /// Gets the application log
        /// </summary>
        IAppLog AppLog { get; }

        /// <summary>
        /// Gets whether the app is initialized
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets or sets whether the initialization is in progress
        /// </summary>
        bool IsInitializingInProgress { get; set; }

        /// <summary>
        /// Gets or sets whether the app runs in debug mode
        /// </summary>
        bool IsDebug { get; set; }

        /// <summary>
        /// Gets or sets the completion source of the initialization
        /// </summary>
        TaskCompletionSource<bool> InitializationTcs { get; set; }

        /// <summary>
        /// Gets or sets the type id of the selected shortcut
        /// </summary>
        string SelectedShortcutTypeId { get; set; }

        /// <summary>
        /// Gets or sets the notification item the app was started with
        /// </summary>
        INotificationItem NotificationItem { get; set; }

        /// <summary>
        /// Gets or sets the deep link the app was started with
        /// </summary>
        string DeepLink { get; set; }

        /// <summary>
        /// Gets or sets whether a remote notification was received
        /// </summary>
        bool ReceivedRemoteNotification { get; set; }

        /// <summary>
        /// Gets the service of the given type
        /// </summary>
        T GetService<T>();

        /// <summary>
        /// Gets the service of the given type
        /// </summary>
        object GetService(Type type);

        /// <summary>
        /// Initializes the app with the given context and log
        /// </summary>
        void InitializeApp(IAppContext app, IAppLog appLog);
    }
}
