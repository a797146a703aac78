namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Defines an interface for supported feedback generators on each platform
    /// </summary>
    public interface IHapticFeedbackService
    {
        /// <summary>
        /// Prepares for haptic feedback (i.e. creates and initializes the generator)
        /// </summary>
        void PrepareForHapticFeedback();

        /// <summary>
        /// Triggers the feedback, should be used AFTER Prepare... called to create the generator
        /// (Generator created e.g. at button creation, so when the button is clicked, feedback can be triggered right away)
        /// </summary>
        /// <param name="type">The type of feedback</param>
        void TriggerFeedBackOfType(FeedbackType type);

        /// <summary>
        /// Releases the haptic generator
        /// </summary>
        void ReleaseHapticGenerator();
    }
}
