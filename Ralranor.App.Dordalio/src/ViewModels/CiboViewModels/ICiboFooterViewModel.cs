using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    /// <summary>
    /// Represents the visual and functional behavior of a footer view model.
    /// </summary>
    public interface ICiboFooterViewModel : IViewModel
    {
        /// <summary>
        /// The visibility of the footer.
        /// </summary>
        VisibilityState FooterVisibility { get; set; }
        /// <summary>
        /// The footer background color.
        /// </summary>
        IColor FooterBackgroundColor { get; set; }
        /// <summary>
        /// The footer content color.
        /// </summary>
        IColor FooterContentColor { get; set; }
        /// <summary>
        /// The footer title image.
        /// </summary>
        IImage FooterTitleImage { get; set; }
        /// <summary>
        /// The footer info image.
        /// </summary>
        IImage FooterInfoImage { get; set; }
        /// <summary>
        /// The footer title.
        /// </summary>
        string FooterTitle { get; set; }
        /// <summary>
        /// The footer info command.
        /// </summary>
        ICommand FooterInfoCommand { get; set; }
        /// <summary>
        /// The footer command.
        /// </summary>
        ICommand FooterCommand { get; set; }
    }
}
