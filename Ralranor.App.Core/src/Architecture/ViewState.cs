namespace Ralranor.App.Core.Architecture
{
    /// <summary>
    /// Specifies the current state of a view
    /// </summary>
    public enum ViewState
    {
        /// <summary>
        /// The view is created
        /// </summary>
        OnCreate,
        /// <summary>
        /// The view will appear
        /// </summary>
        WillAppear,
        /// <summary>
        /// The view will disappear
        /// </summary>
        WillDisappear,
        /// <summary>
        /// The view is dismissed
        /// </summary>
        OnDismiss,
        // Names the Android lifecycle service (012) uses for an activity created, resumed, paused and destroyed.
        Appear = OnCreate,
        Activated = WillAppear,
        Deactivated = WillDisappear,
        Disappear = OnDismiss,
    }
}
