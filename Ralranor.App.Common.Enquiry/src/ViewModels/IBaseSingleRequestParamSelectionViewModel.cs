/*
 * Extends the list selection dialog contract with one chosen request-parameter value, the
 * single-choice counterpart of the multiple-choice selection view model.
 */
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Menus;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public interface IBaseSingleRequestParamSelectionViewModel : IListSelectionDialogViewModel
    {
        /// <summary>
        /// Gets the selected value.
        /// </summary>
        /// <value>The selected value.</value>
        SingleRequestParamsSelectionModel SelectedValue { get; }
    }
}
