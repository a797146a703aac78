namespace Ralranor.App.Core.Architecture
{
    using System.ComponentModel;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    /// <summary>
    /// View model providing a back navigation
    /// </summary>
    public interface IBackableViewModel : IViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the back image
        /// </summary>
        IImage BackImage { get; set; }

        /// <summary>
        /// Gets the back command
        /// </summary>
        ICommand BackCommand { get; }

        /// <summary>
        /// Gets or sets whether the back image is hidden
        /// </summary>
        bool BackImageHidden { get; set; }
    }
}
