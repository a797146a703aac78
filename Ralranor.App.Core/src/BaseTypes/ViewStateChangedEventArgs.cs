namespace Ralranor.App.Core.BaseTypes
{
    using System;
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Implements <see cref="T:Ralranor.App.Core.BaseTypes.ViewStateChangedEventArgs"/>
    /// and extends <see cref="T:System.EventArgs"/>
    /// </summary>
    public class ViewStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor initializing the new <see cref="P:Ralranor.App.Core.BaseTypes.ViewStateChangedEventArgs.CurrentViewState"/>
        /// and the (platform-dependent) <see cref="P:Ralranor.App.Core.BaseTypes.ViewStateChangedEventArgs.PlatformView"/>
        /// </summary>
        /// <param name="newState">New state of the view</param>
        /// <param name="platformView">The changed view</param>
        public ViewStateChangedEventArgs(ViewState newState, IPlatformView platformView)
        {
            // Both values are fixed at construction. The view is stored unchecked, so a null view
            // reaches handlers as is. Nothing here checks that states arrive in the order
            // ViewState lists them.
            CurrentViewState = newState;
            PlatformView = platformView;
        }

        /// <summary>
        /// The current state of the view
        /// </summary>
        /// <value>The current state of the view.</value>
        public ViewState CurrentViewState { get; }

        /// <summary>
        /// Gets the platform-dependent view instance.
        /// </summary>
        /// <value>The view instance.</value>
        public IPlatformView PlatformView { get; }
    }
}
