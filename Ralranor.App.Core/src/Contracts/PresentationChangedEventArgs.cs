namespace Ralranor.App.Core.Contracts
{
    using System;
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Eventargs for the Presentation Changed Event
    /// </summary>
    public class PresentationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor with the new TOP presentation
        /// </summary>
        /// <param name="newTopPresentation">The new top present.</param>
        public PresentationChangedEventArgs(IPresentation newTopPresentation)
        {
            // Stored as given without a null check, so handlers cannot assume a top presentation
            // exists.
            NewTopPresentation = newTopPresentation;
        }

        /// <summary>
        /// The TOP presentation of the presenter (the new one)
        /// </summary>
        /// <value>The new top presentation.</value>
        public IPresentation NewTopPresentation { get; }
    }
}
