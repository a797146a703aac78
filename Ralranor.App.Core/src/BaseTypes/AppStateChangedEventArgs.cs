namespace Ralranor.App.Core.BaseTypes
{
    using System;
    using System.Collections.Generic;
    using Ralranor.App.Core.Contracts;

    /// <summary>
    /// Implements <see cref="T:Ralranor.App.Core.BaseTypes.AppStateChangedEventArgs"/>
    /// and extends <see cref="T:System.EventArgs"/>
    /// </summary>
    public class AppStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor initializing the current app state with <paramref name="newState"/>
        /// </summary>
        /// <param name="newState">New state of the application.</param>
        public AppStateChangedEventArgs(AppState newState, IEnumerable<object> arguments = null)
        {
            // Arguments defaults to null, not an empty sequence, so handlers must check before
            // enumerating. The sequence is held as passed, not copied.
            CurrentAppState = newState;
            Arguments = arguments;
        }

        /// <summary>
        /// The current state of the application
        /// </summary>
        /// <value>The current state of the application.</value>
        public AppState CurrentAppState { get; }

        /// <summary>
        /// Gets the transmitted arguments used by the components for custom transfers (i.e. deep links)
        /// </summary>
        /// <value>The arguments.</value>
        public IEnumerable<object> Arguments { get; }
    }
}
