namespace Ralranor.App.Common.ViewModels.Pdf
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Shows a PDF from bytes, with a share action.
    /// </summary>
    public interface IPdfViewModel : IViewModel, IBackableViewModel
    {
        /// <summary>
        /// Gets or sets the share command.
        /// </summary>
        ICommand ShareCommand { get; set; }

        /// <summary>
        /// Gets or sets the progress command.
        /// </summary>
        ICommand ProgressCommand { get; set; }

        VisibilityState ShareButtonVisibility { get; set; }

        string? PdfFileName { get; set; }

        /// <summary>
        /// Null until the document has been loaded.
        /// </summary>
        byte[]? Bytes { get; set; }

        ITextResource ShareButtonText { get; }
    }
}
