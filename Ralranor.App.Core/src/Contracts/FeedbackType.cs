namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Types of haptic feedback
    /// </summary>
    public enum FeedbackType
    {
        /// <summary>
        /// Success feedback
        /// </summary>
        Success,
        /// <summary>
        /// Warning feedback
        /// </summary>
        Warning,
        /// <summary>
        /// Error feedback
        /// </summary>
        Error,
        // Names the app (007) uses; aliases share the value of the member they name.
        SUCCESS = Success,
        CRITICAL_ERROR = Error,
    }
}
