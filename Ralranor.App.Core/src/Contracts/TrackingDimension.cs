namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Csutom dimensions for tracking purpose
    /// </summary>
    public enum TrackingDimension
    {
        /// <summary>
        /// Number representing Platform
        /// </summary>
        Platform = 19,
        /// <summary>
        /// Number representing AppVersion
        /// </summary>
        AppVersion = 20,
        /// <summary>
        /// Number representing Orientation
        /// </summary>
        Orientation = 28, // AppAlignment
        /// <summary>
        /// Number representing LogIn state
        /// </summary>
        LogIn = 15,
        /// <summary>
        /// Number representing TrackingConsent
        /// </summary>
        TrackingConsent = 16,
        /// <summary>
        /// Number representing Location
        /// </summary>
        Location = 17,
        /// <summary>
        /// Number representing ContactAccess
        /// </summary>
        ContactAccess = 18,
        /// <summary>
        /// Number representing NewsletterRegistered
        /// </summary>
        NewsletterRegistered = 21, // Newsletter registered
        /// <summary>
        /// Number representing NotificationsAllowed
        /// </summary>
        NotificationsAllowed = 22,
        // Biometric identification allowed, aka TouchID
        /// <summary>
        /// Number representing BiometricIdentificationAllowed
        /// </summary>
        BiometricIdentificationAllowed = 25
    }

    /// <summary>
    /// Custom dimension values
    /// </summary>
    public enum TrackingDimensionValue
    {
        /// <summary>
        /// Yes
        /// </summary>
        Yes,
        /// <summary>
        /// No
        /// </summary>
        No,
        /// <summary>
        /// Unknown
        /// </summary>
        UnknownState
    }
}
