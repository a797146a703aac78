namespace Ralranor.App.Core.Architecture
{
    using System.Threading.Tasks;

    /// <summary>
    /// Platform-dependent view
    /// </summary>
    public interface IPlatformView
    {
        /// <summary>
        /// Gets or sets whether the view is shown as dialog
        /// </summary>
        bool IsDialog { get; set; }

        /// <summary>
        /// Dismisses the view
        /// </summary>
        /// <param name="triggeredByDismissAllViews">If set to <c>true</c> triggered by dismissing all views.</param>
        Task DismissView(bool triggeredByDismissAllViews = false);

        /// <summary>
        /// Unbinds the view
        /// </summary>
        void UnbindView();
    }
}
