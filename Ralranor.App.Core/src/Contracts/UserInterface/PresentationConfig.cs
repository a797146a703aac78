namespace Ralranor.App.Core.Contracts.UserInterface
{
    using System.Collections.Generic;

    /// <summary>
    /// Contains the presentation configuration for one/muliple presentation options
    /// </summary>
    public class PresentationConfig : IPresentationConfig
    {
        /// <summary>
        /// Constructor initializing the options sets
        /// </summary>
        /// <param name="options">All the options for the presentation.</param>
        public PresentationConfig(IEnumerable<PresentationOption> options)
        {
            // The sequence is stored, not copied. A lazy or mutable source is re-evaluated or seen
            // changed on each enumeration of Options. Null is accepted.
            Options = options;
        }

        /// <summary>
        /// The presentation's options set
        /// </summary>
        /// <value>The options.</value>
        public IEnumerable<PresentationOption> Options { get; }
    }
}
