namespace Ralranor.App.Core.Architecture
{
    /// <summary>
    /// Platform-dependent view bound to a view model
    /// </summary>
    public interface IView<TViewModel> : IPlatformView where TViewModel : IViewModel
    {
        /// <summary>
        /// Gets or sets the view model
        /// </summary>
        TViewModel ViewModel { get; set; }
    }
}
