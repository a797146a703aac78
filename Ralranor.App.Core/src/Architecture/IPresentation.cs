namespace Ralranor.App.Core.Architecture
{
    using System.Threading.Tasks;

    /// <summary>
    /// Defines the properties a presentation must provide
    /// </summary>
    public interface IPresentation
    {
        /// <summary>
        /// Gets a wrapped platform-independent instance of viewmodel.
        /// </summary>
        /// <value>The viewmodel instance.</value>
        IViewModel ViewModel { get; }

        /// <summary>
        /// Gets a wrapped platform-dependent instance of view.
        /// </summary>
        /// <value>The view instance.</value>
        IPlatformView PlatformView { get; }

        /// <summary>
        /// Gets the completion source of the presentation.
        /// </summary>
        /// <value>The completion.</value>
        TaskCompletionSource<IViewModel> Completion { get; }
    }
}
