using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Common base for dialogs that choose a request parameter. It edits RequestParams, whose
    /// values are read back when the dialog closes. Items and SelectItemCommand are settable so
    /// that each parameter kind can supply its own list and selection handling. SelectedValueIndex
    /// points into Items, so it has to stay within that list's range. IsPickerView tells the view
    /// to show a picker rather than a list. Whether the close button appears is controlled by
    /// CloseButtonVisibility. The close dialog identifier exists for UI tests and must stay stable.
    /// </summary>
    public interface IBaseRequestParamSelectionViewModel : IViewModel
    {
        #region property signatures

        /// <summary>
        /// Gets or sets the request params.
        /// </summary>
        /// <value>The request params.</value>
        RequestParams RequestParams { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        IDataSource Items { get; set; }

        /// <summary>
        /// Gets the close image.
        /// </summary>
        /// <value>The close image.</value>
        IImage CloseImage { get; }

        /// <summary>
        /// Gets the close image hint.
        /// </summary>
        /// <value>The close image hint.</value>
        ITextResource CloseImageHint { get; }

        /// <summary>
        /// Gets or sets the select item command.
        /// </summary>
        /// <value>The select item command.</value>
        ICommand SelectItemCommand { get; set; }

        /// <summary>
        /// Gets the close dialog command.
        /// </summary>
        /// <value>The close dialog command.</value>
        ICommand CloseDialogCommand { get; }

        /// <summary>
        /// Gets or sets the sub title.
        /// </summary>
        /// <value>The sub title.</value>
        string SubTitle { get; set; }

        /// <summary>
        /// Gets the close dialog button test automation identifier.
        /// </summary>
        /// <value>The close dialog button test automation identifier.</value>
        string CloseDialogButtonTestAutomationId { get; }

        /// <summary>
        /// Gets or sets the index of the selected value.
        /// </summary>
        /// <value>The index of the selected value.</value>
        int SelectedValueIndex { get; set; }

        /// <summary>
        /// Gets the close button text.
        /// </summary>
        /// <value>The close button text.</value>
        ITextResource CloseButtonText { get; }

        /// <summary>
        /// Gets the close button visibility.
        /// </summary>
        /// <value>The close button visibility.</value>
        VisibilityState CloseButtonVisibility { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is picker view.
        /// </summary>
        /// <value><c>true</c> if this instance is picker view; otherwise, <c>false</c>.</value>
        bool IsPickerView { get; }
        #endregion
    }
}
