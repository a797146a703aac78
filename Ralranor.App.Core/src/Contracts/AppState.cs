namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Specifies the current state of the application
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// Used when the application is started without being executed in background
        /// </summary>
        Started,

        /// <summary>
        /// Used when the application is terminated (forced quitting or total stop from user	)
        /// </summary>
        Terminated,

        /// <summary>
        /// Used when the application is send into background from the user (not necessarily terminate-
        /// depending on platform))
        /// </summary>
        SendToBackground,

        /// <summary>
        /// Unused, underlying platforms dictate when background-services are run...
        /// </summary>
        ComesBackFromBackground,

        /// <summary>
        /// Used when the platform pauses the application (entering pause-mode, when another foreground app is active)
        /// </summary>
        Paused,

        /// <summary>
        /// Used when the platform wants to unpause the application (is brought back into foreground)
        /// </summary>
        Unpaused,

        // Names the shared screens (007) use; aliases share the value of the member they name.
        Active = Unpaused, Foreground = Unpaused, Inactive = Paused, NotRunning = Terminated,
        // States of the start flow that the shared screens (007) name.
        Initializing = 100, AcceptTerms, OutdatedVersion, Cleaning,
        // Names the Dordalio brand (038) uses; aliases share the value of the member they name.
        AppEnteringForeground = ComesBackFromBackground, AppEnteringBackground = SendToBackground, AppReady = Started,
        // Name the Norravia Android head (006) uses.
        TerminationStarted = Terminated
    }
}
